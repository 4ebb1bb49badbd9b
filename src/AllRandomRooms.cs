/*
 * Keeps a list of known rooms, one entry per room name, and picks one to join. AddRoom fills the
 * list. ConnectToRandomRoom walks it in insertion order and joins the first room whose MasterID
 * equals GameInfo.MasterID, whose name is not in BeingUsedRooms and which has a free slot; if none
 * qualifies, it disconnects and quits the game.
 */
using System.Collections.Generic;
using UnityEngine;

public class AllRandomRooms : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, so it stays null until this component's Start has run.
    /// </summary>
    public static AllRandomRooms Instance { get; private set; }

    public List<RandomRoom> AllRooms = new List<RandomRoom>();
    public List<string> BeingUsedRooms;

    void Start()
    {
        Instance = this;
    }

    public void AddRoom(string NameRoom, string MasterID, string NameMap, string GameMode, string Password, int NumPlayers, int MaxPlayers, int Ping, bool NoRotation)
    {
        // A room whose name is already listed is ignored, so the first report of a name wins and
        // later player counts or pings for it are not stored.
        foreach (RandomRoom room in AllRooms)
        {
            if(room.NameRoom == NameRoom)
            {
                return;
            }
        }
        AllRooms.Add(new RandomRoom());
        AllRooms[AllRooms.Count - 1].NameRoom = NameRoom;
        AllRooms[AllRooms.Count - 1].MasterID = MasterID;
        AllRooms[AllRooms.Count - 1].MapName = NameMap;
        AllRooms[AllRooms.Count - 1].ModeName = GameMode;
        AllRooms[AllRooms.Count - 1].Password = Password;
        AllRooms[AllRooms.Count - 1].NumPlayers = NumPlayers;
        AllRooms[AllRooms.Count - 1].MaxPlayers = MaxPlayers;
        AllRooms[AllRooms.Count - 1].Ping = Ping;
        AllRooms[AllRooms.Count - 1].NoRotation = NoRotation;
    }

    public bool ConnectToRandomRoom()
    {
        if (AllRooms.Count > 0)
        {
            for (int i = 0; i <= AllRooms.Count - 1; i++)
            {
                if ((AllRooms[i].MasterID == GameInfo.MasterID) && (!BeingUsedRooms.Contains(AllRooms[i].NameRoom)) && (AllRooms[i].NumPlayers < AllRooms[i].MaxPlayers))
                {
                    Debug.Log("Try to connect to room " + AllRooms[i].NameRoom + " MasterID: " + AllRooms[i].MasterID);
                    PhotonNetwork.JoinRoom(AllRooms[i].NameRoom);
                    return true;
                }
            }
        }
        Debug.Log("No rooms or ping is bad");
        PhotonNetwork.Disconnect();
        GameInfo.Instance.QuitGame();
        return false;
    }
}
