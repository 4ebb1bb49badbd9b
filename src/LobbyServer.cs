/*
 * Holds a server's IP, password and port as Inspector-editable fields.
 */
using UnityEngine;

public class LobbyServer : MonoBehaviour {

    public string ServerIP;
    public string ServerPassword;
    public int Port;
    void Start() {

    }
}
