using UnityEngine;

public class JumpButton : MonoBehaviour
{
    public vp_FPInputMobile MyInput;
    void Start ()
    {
	
	}

    public void Jump()
    {
        // Jump is allowed only for a living local player who is not in a small place; the
        // animation goes to others only when the jump starts.
        if (PlayerControl.Instance && PlayerControl.Instance.Life > 0 && !PlayerControl.Instance.isInSmallPlace)
        {
            // Reads the input component from the player object instead of the MyInput field.
            if (PlayerControl.Instance.gameObject.GetComponent<vp_FPInputMobile>().FPPlayer.Jump.TryStart())
                PhotonServer.Instance.SendAnimationToAllEnemies("Jump");
        }
        
            
    }
}
