using UnityEngine;

/// <summary>
/// The spectator camera: when given a player to watch (the killer, or whom GameUI switches to) it
/// follows behind and above that player and looks at it; otherwise it stays where it was put.
/// </summary>
public class EmptyCameraLook : MonoBehaviour
{
	public static EmptyCameraLook Instance { get; private set; }

	public Transform player;
	public Vector3 Offset = new Vector3(0, 3f, -4f);

	void Awake()
	{
		Instance = this;
	}

	void LateUpdate()
	{
		if (!player)
			return;
		transform.position = Vector3.Lerp(transform.position, player.position + player.rotation * Offset, 2f * Time.deltaTime);
		transform.LookAt(player.position);
	}
}
