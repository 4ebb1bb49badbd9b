using UnityEngine;
 
/// <summary>
/// Update always overwrites motor.inputMoveDirection, so the motor must exist on the same object.
/// </summary>
[RequireComponent(typeof(CharacterMotor))]
[AddComponentMenu("Character/FPS Input Controller")]
public class FPSInputController : MonoBehaviour
{	
    public Vector3 directionVector;
    public bool isGrounded;
    private bool InitJump = false;

    private float nextJumpOff;

    public CharacterMotor motor { get; private set; }

    void Awake () {
        motor = GetComponent<CharacterMotor>();
    }
    
    public void Jump(bool checkGround = true) {

        if (checkGround) {
            if (isGrounded) {

                motor.inputJump = true;
                motor.grounded = true;
                // The jump input is held for 0.4 seconds, and then Update clears it.
                nextJumpOff = Time.time + 0.4f;

                // Only a camera animator has a jump to end in Update.
                if (Camera.main.GetComponent<Animator>()) {
                    InitJump = true;
                    Camera.main.GetComponent<Animator>().SetTrigger("JumpStart");
                }
            }
        } else {
            // Without the ground check, grounded is forced on, so the motor jumps even in mid-air.
            isGrounded = true;
            motor.grounded = true;
            motor.inputJump = true;
            nextJumpOff = Time.time + 0.4f;
        }
    }

    void Update () {

        // Free of jumping?
        if (nextJumpOff < Time.time) {
            motor.inputJump = false;
        }
          
        // Only the Chunk layer counts as ground, and only within 0.2 units below the pivot.
        if (Physics.Raycast(transform.position, -Vector3.up, 0.2f, ( ( 1 << LayerMask.NameToLayer("Chunk") ) ) ) ) {

            isGrounded = true;

            if (InitJump) {
                // JumpEnd fires only once the camera animator is back in MainIdle 0, and InitJump
                // stays set until then.
                if (Camera.main.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("MainIdle 0")) {
                    Camera.main.GetComponent<Animator>().SetTrigger("JumpEnd");
                    InitJump = false;
                }
            }


        } else {
            isGrounded = false;
        }

        // If we move diagonal, limit the speed
        if (directionVector != Vector3.zero)
        {
            // Get the length of the directon vector and then normalize it
            // Dividing by the length is cheaper than normalizing when we already have the length anyway
            float directionLength = directionVector.magnitude;
            // Input (0.3, 0, 0.4) has length 0.5, so the result has length 0.25. Input (0.6, 0,
            // 0.8) keeps length 1.
            directionVector = directionVector / directionLength;

            // Make sure the length is no bigger than 1
            directionLength = Mathf.Min(1, directionLength);

            // Make the input vector more sensitive towards the extremes and less sensitive in the middle
            // This makes it easier to control slow speeds when using analog sticks
            directionLength = directionLength * directionLength;

            // Multiply the normalized direction vector by the modified length
            directionVector = directionVector * directionLength;
        }
        
        // Apply the direction to the CharacterMotor
        motor.inputMoveDirection = transform.rotation * directionVector;
    }
}
