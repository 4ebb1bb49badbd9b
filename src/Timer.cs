/*
 * Counts a match down from Minutes:Seconds, which is 5:00 or 7:00 in TDM, ticking once per second
 * after the client joins a room. It sends analytics at 2:59, 1:59 and 0:59 and again at the end.
 * The master hides the room at 0:20 and requests a time sync each time a minute rolls over. At
 * 0:00 it shows the end panel, switches to a spectator camera, has the master send the leaderboard
 * and leaves the room after 3 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
public class Timer :
	  MonoBehaviour
{
	
	
	public int Minutes = 5;
	
	
	public int Seconds;
	
	
	/// <summary>
	/// Holds the time of the last tick. The next tick fires one second after it.
	/// </summary>
	private float MyTime;
	
	
	private Text MinutesTextField;
	
	
	private Text SecondsTextField;
	
	
	public GameObject GameCanvas;
	
	
	public bool StartTimer;
	
	public static Timer Instance {
		get;
		private set;
	}
	
	private void Start ()
	{
		Instance = this;
		this.MyTime = Time.time;
		// Children at index 1 and 2 must carry Text components for minutes and seconds.
		MinutesTextField = transform.GetChild (1).gameObject.GetComponent<Text> ();
		SecondsTextField = transform.GetChild (2).gameObject.GetComponent<Text> ();
		if (PhotonNetwork.isMasterClient || PhotonNetwork.isNonMasterClientInRoom) {
			this.StartTimer = true;
		}
        if (GameInfo.GameMode == "TDM") {
			Minutes = 7;
		}
	}
	
	private void Update ()
	{
		if (!this.StartTimer) {
			if (PhotonNetwork.isMasterClient || PhotonNetwork.isNonMasterClientInRoom) {
				this.StartTimer = true;		
			}
		}
        // From 0:20 on the master hides the room, so it no longer appears to players looking for a
        // room to join.
        if (PhotonNetwork.isMasterClient && Minutes == 0 && Seconds == 20)
        {
            PhotonNetwork.room.visible = false;
        }
		// Because MyTime is reset to the current time rather than advanced by exactly one second,
		// each tick can run slightly later than the one before.
		if (this.StartTimer && Time.time >= this.MyTime + 1f) {
			if (this.Minutes == 2 && this.Seconds == 59 && LevelAnalytics.Instance) {
				// Reports the silver earned so far as the difference between current and starting
				// silver.
				LevelAnalytics.Instance.LogGame2Min (GameInfo.GameMap, GameInfo.GameMode, LobbyInventory.SilverCoins - LobbyInventory.OldSilverCoins);
			}
			if (this.Minutes == 1 && this.Seconds == 59 && LevelAnalytics.Instance) {
				LevelAnalytics.Instance.LogGame3Min (GameInfo.GameMap, GameInfo.GameMode, LobbyInventory.SilverCoins - LobbyInventory.OldSilverCoins);
			}
			if (this.Minutes == 0 && this.Seconds == 59 && LevelAnalytics.Instance) {
				LevelAnalytics.Instance.LogGame4Min (GameInfo.GameMap, GameInfo.GameMode, LobbyInventory.SilverCoins - LobbyInventory.OldSilverCoins);
			}
			// Less-than-or-equal also catches counters that have gone below zero.
			if (this.Minutes <= 0 && this.Seconds <= 0) {
				if (LevelAnalytics.Instance) {
					LevelAnalytics.Instance.LogGame5Min (GameInfo.GameMap, GameInfo.GameMode, LobbyInventory.SilverCoins - LobbyInventory.OldSilverCoins);
				}
				if (PhotonNetwork.isMasterClient) {
					GameInfo.WasMaster = true;
				} else {
					GameInfo.WasMaster = false;
				}
				if (PhotonNetwork.isMasterClient) {
					PhotonClient.Instance.AskTime ();
				}
                // Moving MyTime 50 seconds ahead stops this branch from running again every frame
                // before DelayedExitRoom leaves the room 3 seconds later.
                MyTime = Time.time + 50f;
                MinutesTextField.text = this.Minutes.ToString ("00") + ":";
				this.SecondsTextField.text = this.Seconds.ToString ("00");
				GameInfo.RestartLevel = true;			
				GameUI.Instance.HideRedPanel ();
				SpawnDirector.Instance.ClearDeathCanvas ();
				SpawnDirector.Instance.InstantiateOnlyCameraDeleteReal ();
				SpawnDirector.Instance.SelectAndRandomSpawnEmptyCamera ();
				if (PhotonNetwork.isMasterClient) {
					PhotonServer.Instance.SendLidboardToAllPlayers ();
				}
				if (GameCanvas) {
					GameCanvas.GetComponent<Canvas> ().targetDisplay = 1;
				}
				GameUI.Instance.EndGamePanelGO.SetActive (true);
				Invoke ("DelayedExitRoom", 3f);
                if (PhotonNetwork.inRoom && AllRandomRooms.Instance)
                {
                    AllRandomRooms.Instance.BeingUsedRooms.Add(PhotonNetwork.room.name);
                }
			} else {
                MyTime = Time.time;
				// When the seconds reach 0 the minute rolls over, for example 3:00 becomes 2:59.
				// Otherwise only the seconds drop, for example 2:01 becomes 2:00.
				if (this.Seconds == 0) {
					this.Minutes--;
					this.Seconds = 59;
					if (PhotonNetwork.isMasterClient) {
						PhotonClient.Instance.AskTime ();
					}
				} else {
					this.Seconds--;
				}
				this.MinutesTextField.text = this.Minutes.ToString ("00") + ":";
				this.SecondsTextField.text = this.Seconds.ToString ("00");
			}
		}
	}
		/// <summary>
		/// Called by Invoke 3 seconds after the match ends.
		/// </summary>
		public void DelayedExitRoom (){
            PhotonNetwork.LeaveRoom();
			Debug.Log ("ExitRoom");
		}
	
}
