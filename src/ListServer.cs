using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the earlier lobby's server list: the address to connect to and its shown state.
/// </summary>
public class ListServer : MonoBehaviour
{
	public string ServerIP;
	public int LobbyPort;
	public string ServerPassword;
	public Text ServerPing;
	public Text UsersOnServer;
}
