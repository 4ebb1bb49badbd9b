/*
 * A row in the room list. A press looks up the RoomLobby with the same name in
 * RoomsBrowser.AllRooms and joins it; if the list no longer has that name, a localized Press
 * Refresh alert is shown. For a locked room, EnterToCloseRoom passes the row's name and password
 * to RoomsBrowser and opens its password window.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

public class RoomInstance : MonoBehaviour, IPointerDownHandler {

    public String Name;
    public String Pass;
    public Text NameRoomText;
    public Text MapNameText;
    public Text ModeNameText;
    public Text PlayersText;
    public Text PingText;
    public GameObject LockRoom;
    
    void Start () {
	
	}


    public void OnPointerDown(PointerEventData eventData)
    {
        Debug.Log("Try to connect " + Name);
        // Only the first room with a matching name is joined.
        foreach (RoomLobby room in RoomsBrowser.Instance.AllRooms)
        {
            if (room.NameRoom == Name)
            {
                room.JoinRoom();
                return;
            }
        }
        if (GameInfo.Lang == "RU")
        {
            PLobby.Instance.ShowAlertPanel(MenuLang.PressRefreshRU);
        }
        else if (GameInfo.Lang == "UA")
        {
            PLobby.Instance.ShowAlertPanel(MenuLang.PressRefreshUA);
        }
        else
        {
            PLobby.Instance.ShowAlertPanel("Press Refresh");
        }
    }
    public void EnterToCloseRoom()
    {
        RoomsBrowser.Instance.PasswClosedRoom = Pass;
        RoomsBrowser.Instance.NameClosedRoom = Name;
        RoomsBrowser.Instance.ShowPasswordWindow();
    }
}
