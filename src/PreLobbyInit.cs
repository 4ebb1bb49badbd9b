/*
 * Collects the lobby panel's server rows when the scene starts, then, as a coroutine, tries each
 * server in turn and writes its average ping into that row. Start must run first, because it fills
 * AllServers, which the coroutine reads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.SceneManagement;
public class PreLobbyInit : MonoBehaviour {
    public GameObject LobbyClientServer;
    
    Lobby MyLobby;
    GameObject MyLobbyGO;
    GameObject LobbyPanel;
    //Connect to Server/Lobby Stuff

    int LobbyPort;
    int MaxConnections;
    bool UseNat;
    string ServerIP;
    string ServerPassword;
    //Server Lists
    public ListServer[] AllServers;
    void Start()
    {
        MyLobbyGO = GameObject.FindGameObjectWithTag("Lobby");
        

        LobbyPanel = GameObject.Find("LobbyPanel");

        // The array follows the panel's hierarchy order, which is also the order the coroutine
        // tries the servers in.
        AllServers = LobbyPanel.GetComponentsInChildren<ListServer>();
        
        MyLobby = MyLobbyGO.GetComponent<Lobby>();
    }
    public void ConnectToLobbyServerCO()
    {
    }

    public IEnumerator ConnectToLobbyServer()
    {

        for (int s = 0; s <= AllServers.Length - 1; s++)
        {
            // Each server gets up to 11 attempts. One that never connects costs 11 × 0.9 s plus
            // 0.5 s, about 10.4 s.
            for (int i = 0; i <= 10; i++)
            {
                Network.Connect(AllServers[s].ServerIP, AllServers[s].LobbyPort, AllServers[s].ServerPassword);
                if (Network.isClient == true)
                {
                    Debug.Log("Ping fromCycle " + Network.connections[0] + " is: " + Network.GetAveragePing(Network.connections[0]));
                    AllServers[s].ServerPing.text = Network.GetAveragePing(Network.connections[0]).ToString();
                    AllServers[s].ServerPing.color = Color.green;
                    yield return new WaitForSeconds(0.5f);
                    Network.Disconnect();
                    break;
                }
                else
                {
                    yield return new WaitForSeconds(0.4f);
                }
                // This wait is reached only after a failed attempt, because a successful one
                // breaks out of the loop first.
                yield return new WaitForSeconds(0.5f);
            }
            yield return new WaitForSeconds(0.5f);

        }
    }
}
