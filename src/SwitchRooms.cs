/*
 * Paging bar placed by RoomsBrowser; its buttons move the room list a page forward or back and
 * redraw it.
 */
using UnityEngine;

using UnityEngine.UI;

public class SwitchRooms : MonoBehaviour {

    public Text NumRooms;

    public GameObject IncreaseButton;

    public GameObject DecreaseButton;

	// Use this for initialization
	void Start () {
	
	}
	

    public void SwitchRoomIncrease ()
    {
        RoomsBrowser.Instance.IncreaseRoomCount();
    }

    public void SwitchRoomDecrease()
    {
        RoomsBrowser.Instance.DecreaseRoomCount();
    }

}
