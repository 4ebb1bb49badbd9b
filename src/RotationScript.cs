using UnityEngine;

public class RotationScript : MonoBehaviour {

    void FixedUpdate()
    {
        // Spins in place about world up at 20 degrees per second.
        transform.RotateAround(transform.position, Vector3.up, 20 * Time.deltaTime);
    }
}
