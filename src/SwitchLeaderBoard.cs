/*
 * Paging bar for the leaderboard: its two button handlers ask the LeaderBoard instance to move its
 * shown range up or down.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwitchLeaderBoard : MonoBehaviour {

    public Text NumRooms;

    public GameObject IncreaseButton;

    public GameObject DecreaseButton;

    // Use this for initialization
    void Start () {
	
	}


    public void SwitchRoomIncrease ()
    {
        LeaderBoard.Instance.IncreaseLBCount();
    }

    public void SwitchRoomDecrease ()
    {
        LeaderBoard.Instance.DecreaseLBCount();
    }

}
