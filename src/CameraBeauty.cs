/*
 * Eases the camera's field of view each frame, after other updates, toward a target picked by
 * fovEffect. It also offers a coroutine that briefly lifts the camera as a shake.
 */
using UnityEngine;
using System.Collections;

public class CameraBeauty : MonoBehaviour {


    public bool BreathUp = true;
    public int fovEffect;
    public float TimeForBreathe;
    public Vector3 RotationOfSniperRifle;
    public  GameObject MyChest;


    public Camera cam { get; private set; }
    private void Awake()
    {
        cam = GetComponent<Camera>();
    }

  /// <summary>
  /// Runs only when started as a coroutine. After 0.05 s the same offset is subtracted again.
  /// </summary>
  public  IEnumerator ShakeCamera(float PowerShake)
    {
        transform.position += new Vector3(0,PowerShake,0) ; 
        yield return new WaitForSeconds(0.05f);
        transform.position -=new Vector3(0,PowerShake,0);
    }
    
    void LateUpdate()
    {
        // fovEffect is an int, so 1 aims at 61, 2 at 65, 3 or more at 10, and 0 or less at 60.
        // Each frame closes 8×deltaTime of the gap, about 13% at 60 fps.
        if (fovEffect > 0 && fovEffect <= 1)
        {
            cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, 61f, 8 * Time.deltaTime);
        }

        if (fovEffect >= 2 && fovEffect < 3)
        {
            cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, 65f, 8 * Time.deltaTime);
        }

        if (fovEffect >= 3)
        {
            cam.fieldOfView = Mathf.Lerp(cam.fieldOfView,10f, 8 * Time.deltaTime);
        }


        if (fovEffect <= 0)
        {
            cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, 60f, 8 * Time.deltaTime);
        }
    
    }
}
