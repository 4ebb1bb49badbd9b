// Replacement of UFPS's vp_FPCamera: turns the view by the look input, pitch on the camera and yaw on its parent
// (the player) when it has one.
using UnityEngine;

public class vp_FPCamera : MonoBehaviour
{
    /// <summary>Pitch limits in degrees (down, up).</summary>
    public Vector2 RotationPitchLimit = new Vector2(80, -80);

    float pitch, yaw;

    void Start()
    {
        yaw = (transform.parent != null ? transform.parent : transform).eulerAngles.y;
    }

    void LateUpdate()
    {
        if (!vp_FPInputMobile.Instance)
            return;
        Vector2 look = vp_FPInputMobile.Instance.FPPlayer.InputRawLook;
        yaw += look.x;
        pitch = Mathf.Clamp(pitch - look.y, RotationPitchLimit.y, RotationPitchLimit.x);
        if (transform.parent != null)
        {
            transform.parent.rotation = Quaternion.Euler(0, yaw, 0);
            transform.localRotation = Quaternion.Euler(pitch, 0, 0);
        }
        else
            transform.rotation = Quaternion.Euler(pitch, yaw, 0);
    }
}
