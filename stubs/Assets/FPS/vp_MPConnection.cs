// Replacement of UFPS's multiplayer connection component (vp_MPConnection) with the members the game added to it:
// the room being connected to and CreateRandomOwnRoom, which moves the master of a finished match into a new room.
using ExitGames.Client.Photon;
using UnityEngine;

public class vp_MPConnection : MonoBehaviour
{
    /// <summary>The connection timer; its Paused flag is set while the player joins a room he chose.</summary>
    public vp_Timer.Handle m_ConnectionTimer = new vp_Timer.Handle();
    /// <summary>Name of the room being joined or created.</summary>
    public string NameRoomToConnect;

    bool createPending;
    Hashtable ownRoomProperties;
    byte ownRoomMaxPlayers;

    /// <summary>Creates a room with a new random name and this match's settings (the current room's properties with
    /// the mode, password and map-rotation flag that joiners match on), leaving the current room first.</summary>
    public void CreateRandomOwnRoom()
    {
        ownRoomProperties = new Hashtable();
        if (PhotonNetwork.inRoom)
        {
            foreach (object key in PhotonNetwork.room.customProperties.Keys)
                ownRoomProperties[key] = PhotonNetwork.room.customProperties[key];
            ownRoomMaxPlayers = PhotonNetwork.room.maxPlayers;
        }
        ownRoomProperties["type"] = GameInfo.GameMode;
        ownRoomProperties["Pass"] = GameInfo.RoomPassw;
        ownRoomProperties["NoRotation"] = GameInfo.NotChangeMap;
        createPending = true;
        if (PhotonNetwork.inRoom)
            PhotonNetwork.LeaveRoom();   // the room is made once back on the master server
        else
            CreateOwnRoom();
    }

    void OnConnectedToMaster()
    {
        CreateOwnRoom();
    }

    void OnJoinedLobby()
    {
        CreateOwnRoom();
    }

    void CreateOwnRoom()
    {
        if (!createPending || PhotonNetwork.inRoom)
            return;
        createPending = false;
        NameRoomToConnect = "Room" + Random.Range(100000, 1000000);
        RoomOptions options = new RoomOptions();
        options.maxPlayers = ownRoomMaxPlayers;
        options.customRoomProperties = ownRoomProperties;
        string[] lobbyKeys = new string[ownRoomProperties.Count];
        int i = 0;
        foreach (object key in ownRoomProperties.Keys)
            lobbyKeys[i++] = key.ToString();
        options.customRoomPropertiesForLobby = lobbyKeys;
        PhotonNetwork.CreateRoom(NameRoomToConnect, options, null);
    }
}

/// <summary>UFPS's timer; only its handle is used here.</summary>
public class vp_Timer
{
    public class Handle
    {
        public bool Paused;
    }
}
