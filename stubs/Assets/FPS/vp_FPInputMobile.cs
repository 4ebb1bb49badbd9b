// Replacement of UFPS's mobile input (vp_FPInputMobile) with its player event handler and activity: the move and look
// input of the local player and the Jump activity the jump button starts.
using System;
using UnityEngine;

public class vp_FPInputMobile : MonoBehaviour
{
    public static vp_FPInputMobile Instance;

    /// <summary>Look speed on each axis (the options' look sensitivity).</summary>
    public Vector2 MouseLookSensitivity = new Vector2(5, 5);

    public vp_FPPlayerEventHandler FPPlayer
    {
        get { return vp_FPPlayerEventHandler.Of(gameObject); }
    }

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        vp_FPPlayerEventHandler player = FPPlayer;
        player.InputMoveVector = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
        player.InputRawLook = new Vector2(Input.GetAxis("Mouse X") * MouseLookSensitivity.x, Input.GetAxis("Mouse Y") * MouseLookSensitivity.y);
    }
}

/// <summary>The player's shared state between input, controller and camera.</summary>
public class vp_FPPlayerEventHandler : MonoBehaviour
{
    public vp_Activity Jump;
    public Vector2 InputMoveVector;
    /// <summary>This frame's look turn in degrees (x yaw, y pitch).</summary>
    public Vector2 InputRawLook;

    internal static vp_FPPlayerEventHandler Of(GameObject player)
    {
        vp_FPPlayerEventHandler handler = player.GetComponent<vp_FPPlayerEventHandler>();
        if (handler == null)
            handler = player.AddComponent<vp_FPPlayerEventHandler>();
        if (handler.Jump == null || handler.Jump.Owner != handler)   // none yet, or copied from a prefab
            handler.Jump = new vp_Activity { Owner = handler };
        return handler;
    }
}

/// <summary>Something the player does that may be refused: TryStart asks every start condition, then runs the
/// start callbacks.</summary>
public class vp_Activity
{
    public Func<bool> StartConditions;
    public Action StartCallbacks;
    public bool Active;
    internal vp_FPPlayerEventHandler Owner;

    public bool TryStart()
    {
        if (StartConditions != null)
            foreach (Func<bool> condition in StartConditions.GetInvocationList())
                if (!condition())
                    return false;
        Active = true;
        if (StartCallbacks != null)
            StartCallbacks();
        return true;
    }

    public void Stop()
    {
        Active = false;
    }
}
