/*
 * Holds a Unity Start and a public JoinRoom, both with empty bodies.
 */
using UnityEngine;
using UnityEngine.UI;

public class LobbyRoom : MonoBehaviour {
	void Start () {
		
	}
	
	public void JoinRoom() {
     
	}
}
