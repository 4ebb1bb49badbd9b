using UnityEngine;

/// <summary>
/// Connects again to the game server the earlier lobby chose (Lobby.ConnectToIP/ConnectToPort),
/// as the survival inventory does after a respawn.
/// </summary>
public class ConnectionInitializer : MonoBehaviour
{
	public void ConnectToServer()
	{
		if (!Lobby.Instance)
		{
			Debug.Log("No game server to connect to");
			return;
		}
		Network.Connect(Lobby.Instance.ConnectToIP, Lobby.Instance.ConnectToPort, Lobby.Instance.ServerPassword);
	}
}
