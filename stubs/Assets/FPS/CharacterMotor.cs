// Replacement of Standard Assets' CharacterMotor: moves its object along inputMoveDirection, jumps on inputJump while
// grounded, and falls under gravity onto the voxel blocks.
using UnityEngine;

public class CharacterMotor : MonoBehaviour
{
    public Vector3 inputMoveDirection = Vector3.zero;
    public bool inputJump = false;
    public bool grounded = true;

    public float maxForwardSpeed = 10.0f;
    public float gravity = 10.0f;
    /// <summary>Height a jump reaches.</summary>
    public float jumpHeight = 1.0f;

    float verticalSpeed;
    bool insideBlock;

    void Update()
    {
        if (inputJump && grounded)
            verticalSpeed = Mathf.Sqrt(2 * jumpHeight * gravity);
        Vector3 move = Vector3.ClampMagnitude(inputMoveDirection, 1) * maxForwardSpeed;
        grounded = KinematicBody.Step(gameObject, ref verticalSpeed, ref insideBlock, move, gravity, Time.deltaTime);
    }
}
