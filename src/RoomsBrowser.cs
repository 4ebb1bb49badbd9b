/*
 * Keeps the list of known rooms and draws it as pages of up to 30 entries inside a container, with
 * a paging bar above and below them. AddRoom collects rooms once per name. Refresh clears the
 * container, sorts by player count and builds entries from ShowRoomsFrom, while the paging buttons
 * shift that offset by 30 and redraw. Locked rooms go through a password window, and the panel is
 * shown and hidden by scaling its transform rather than deactivating it.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class RoomsBrowser : MonoBehaviour
{
    public GameObject RoomsContainer;

    public GameObject RoomDescrPrefab;
 
    public GameObject SwitchRoomsPrefab;

    public static RoomsBrowser Instance { get; private set; }

    public GameObject EnterPasswordWindow;

    /// <summary>
    /// Zero-based index of the first room on the current page; the paging methods keep it at 0 or
    /// above and move it in steps of 30.
    /// </summary>
    public int ShowRoomsFrom;

    public string NameClosedRoom = string.Empty;

    public string PasswClosedRoom = string.Empty;

    public InputField PasswIF;


    public List <RoomLobby> AllRooms = new List<RoomLobby>();

    /// <summary>
    /// Hiding here leaves the panel at scale zero, so the first Show sees it as hidden and
    /// refreshes the list.
    /// </summary>
    void Awake ()
    {
        Instance = this;
        Hide();
    }

    void Start ()
    {
        EnterPasswordWindow.transform.localScale = new Vector3(0, 0, 0);
    }

    public void Show()
    {
        // A zero x-scale marks the panel as hidden; redrawing only then leaves an already visible
        // list as it is.
        if (transform.localScale.x <= 0)
        {
            Refresh();
        }
        transform.localScale = new Vector3(1, 1, 1);
        PLobby.Instance.ConnectingPanel.SetActive(false);
        PLobby.MyLoobyState = PLobbyState.LobbyPanel;
        PLobby.Instance.BackButton.SetActive(true);
        MainPanel.Instance.Show();
    }


    public void Hide ()
    {
        transform.localScale = new Vector3(0, 0, 0);
    }

    public void ShowPasswordWindow()
    {
        EnterPasswordWindow.transform.localScale = new Vector3(1, 1, 1);
    }

    public void EnterToClosedRoom ()
    {
        EnterPasswordWindow.transform.localScale = new Vector3(0, 0, 0);
        Debug.Log("Passw is " + PasswClosedRoom);
        // On a match every room with the stored name is joined; AddRoom keeps names unique, so
        // that is at most one room.
        if (PasswClosedRoom == PasswIF.text)
        {
            foreach (RoomLobby Room in Instance.AllRooms)
            {
                if (Room.NameRoom == NameClosedRoom)
                {
                    Room.JoinRoom();
                }
            }
        }
        else
        {
            if (GameInfo.Lang == "RU")
            {
                PLobby.Instance.ShowErrorWindow(MenuLang.WrongPasswordRU);
            }
            else if (GameInfo.Lang == "UA")
            {
                PLobby.Instance.ShowErrorWindow(MenuLang.WrongPasswordUA);
            }
            else
            {
                PLobby.Instance.ShowErrorWindow("Wrong password");
            }
        }
        NameClosedRoom = string.Empty;
        PasswClosedRoom = string.Empty;
    }

    public void ClosePasswWindow()
    {
        EnterPasswordWindow.transform.localScale = new Vector3(0, 0, 0);
        NameClosedRoom = string.Empty;
        PasswClosedRoom = string.Empty;
    }

	public void AddRoom (string NameRoom,string MasterID, string NameMap, string GameMode, int NumPlayers,int MaxPlayers, int Ping, string Pass, bool NoRotation)
    {
        // A room whose name is already listed is skipped, leaving its stored counts and ping
        // unchanged.
        foreach(RoomLobby Room in AllRooms)
        {
            if (Room.NameRoom == NameRoom)
            {
                return;
            }
        }
		AllRooms.Add (new RoomLobby ());
		AllRooms [AllRooms.Count - 1].NameRoom = NameRoom;
		AllRooms [AllRooms.Count - 1].MasterID = MasterID;
		AllRooms [AllRooms.Count - 1].MapName = NameMap;
		AllRooms [AllRooms.Count - 1].ModeName = GameMode;
		AllRooms [AllRooms.Count - 1].NumPlayers = NumPlayers;
		AllRooms [AllRooms.Count - 1].MaxPlayers = MaxPlayers;
        AllRooms[AllRooms.Count - 1].Ping = Ping;
        AllRooms[AllRooms.Count - 1].Pass = Pass;
       AllRooms[AllRooms.Count - 1].NoRotation = NoRotation;
    }


    public void IncreaseRoomCount()
    {
        ShowRoomsFrom += 30;
        Refresh();
    }

    public void DecreaseRoomCount()
    {
        ShowRoomsFrom -= 30;
        if (ShowRoomsFrom < 0)
        {
            ShowRoomsFrom = 0;
        }
        Refresh();
    }


    public void Refresh ()
    {

        ClearRooms();

        AllRooms.Sort();
		// MaxShow is the last index drawn, capped at the final room: with 45 rooms and
		// ShowRoomsFrom 30 it is min(59, 44) = 44, so rooms 30 to 44 appear; with no rooms it is
		// -1 and the loop draws nothing.
		int MaxShow = ShowRoomsFrom + 29;
        if (AllRooms.Count - 1 < ShowRoomsFrom + 29)
        {
            MaxShow = AllRooms.Count - 1;
        }
        // The paging bar is built once before the entries and once after them, so it appears above
        // and below the list.
        InstantiateRoomSwitch(MaxShow);
        for (int i = ShowRoomsFrom; i <= MaxShow; i++)
        {
            GameObject GO = Instantiate(RoomDescrPrefab);
            GO.transform.SetParent(RoomsContainer.transform, false);
            GO.GetComponentInChildren<RoomInstance>().Name = AllRooms[i].NameRoom;
            GO.GetComponentInChildren<RoomInstance>().NameRoomText.text = AllRooms[i].NameRoom;
            GO.GetComponentInChildren<RoomInstance>().PlayersText.text = AllRooms[i].NumPlayers.ToString() + "/" + AllRooms[i].MaxPlayers.ToString();
            GO.GetComponentInChildren<RoomInstance>().MapNameText.text = AllRooms[i].MapName;
            GO.GetComponentInChildren<RoomInstance>().ModeNameText.text = MapBrowser.Instance.GetNameMode(AllRooms[i].ModeName);
            GO.GetComponentInChildren<RoomInstance>().Pass = AllRooms[i].Pass;
            GO.GetComponentInChildren<RoomInstance>().PingText.text = AllRooms[i].Ping.ToString();
            if (AllRooms[i].Pass == string.Empty)
            {
                GO.GetComponentInChildren<RoomInstance>().LockRoom.SetActive(false);
            }
            // Ping above 150 shows red, 101 to 150 yellow, and 100 or less keeps the prefab's
            // colour.
            if (AllRooms[i].Ping > 150)
            {
                GO.GetComponentInChildren<RoomInstance>().PingText.color = Color.red;
            }
            else if (AllRooms[i].Ping <= 150 && AllRooms[i].Ping > 100)
            {
                GO.GetComponentInChildren<RoomInstance>().PingText.color = Color.yellow;
            }
        }
        InstantiateRoomSwitch(MaxShow);
    }


    public void InstantiateRoomSwitch (int ShowTo)
    {
        GameObject GO = Instantiate(SwitchRoomsPrefab);
        GO.transform.SetParent(RoomsContainer.transform, false);
        // With offsets moved in steps of 30 from 0, only the first page falls under 29, so only it
        // disables the decrease button.
        if (ShowRoomsFrom < 29)
        {
            GO.GetComponent<SwitchRooms>().DecreaseButton.GetComponent<Button>().interactable = false;
        }
        // When this page reaches the last room, the label ends at the room count and the increase
        // button is turned off; with 45 rooms at offset 30 it reads 31 - 45.
        if (ShowRoomsFrom + 29 > AllRooms.Count - 1)
        {
            GO.GetComponent<SwitchRooms>().NumRooms.text = (ShowRoomsFrom + 1).ToString() + " - " + AllRooms.Count.ToString();
            GO.GetComponent<SwitchRooms>().IncreaseButton.GetComponent<Button>().interactable = false;
        }
        else
        {
            GO.GetComponent<SwitchRooms>().NumRooms.text = (ShowRoomsFrom + 1).ToString() + " - " + (ShowTo + 1);
        }
    }

    public void ClearRooms ()
    {
        RoomInstance[] Rooms = RoomsContainer.GetComponentsInChildren<RoomInstance>();
        foreach (RoomInstance Room in Rooms)
        {
            // RoomInstance sits on a child of each entry, so its parent is destroyed to remove the
            // whole entry.
            GameObject GO = Room.gameObject.transform.parent.gameObject;
            Destroy(GO);
        }
        SwitchRooms[] SwitchButtons = RoomsContainer.GetComponentsInChildren<SwitchRooms>();
        foreach (SwitchRooms Switcher in SwitchButtons)
        {
            GameObject GO = Switcher.gameObject;
            Destroy(GO);
        }
    }
}
