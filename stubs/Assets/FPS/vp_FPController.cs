// Replacement of UFPS's vp_FPController: walks the player by the move input, jumps when the player's Jump activity
// starts on the ground, and falls under gravity onto the voxel blocks. Disabling it freezes the player.
using UnityEngine;

public class vp_FPController : MonoBehaviour
{
    /// <summary>Walking speed, units per second.</summary>
    public float MotorSpeed = 5.0f;
    /// <summary>Upward speed a jump starts with, units per second.</summary>
    public float MotorJumpForce = 6.0f;
    public float PhysicsGravity = 20.0f;

    public bool Grounded { get; private set; }

    float verticalSpeed;
    bool insideBlock;
    vp_FPPlayerEventHandler player;

    void Start()
    {
        player = vp_FPPlayerEventHandler.Of(gameObject);
        player.Jump.StartConditions += () => enabled && Grounded;
        player.Jump.StartCallbacks += () => { verticalSpeed = MotorJumpForce; Grounded = false; };
    }

    void Update()
    {
        Vector3 move = transform.rotation * new Vector3(player.InputMoveVector.x, 0, player.InputMoveVector.y);
        Grounded = KinematicBody.Step(gameObject, ref verticalSpeed, ref insideBlock, Vector3.ClampMagnitude(move, 1) * MotorSpeed, PhysicsGravity, Time.deltaTime);
        if (Grounded)
            player.Jump.Stop();
    }
}
