/*
 * Runs the team-selection screen shown before a networked round starts. On load it hides the
 * panels that do not fit GameInfo.GameMode and asks the other players to report in. It keeps red
 * and blue rosters keyed by network ID, mirrored by name-tag objects in AllPlayers. AddPlayer,
 * DeletePlayer and the team buttons feed those rosters, CheckBalance picks which team buttons to
 * offer, and CheckToStartTimer arms a countdown that Update ticks about once a second until
 * StartRound spawns the player. While waiting, Update animates a dotted message and periodically
 * switches the spectator camera.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ChooseComand : MonoBehaviour
{
	/// <summary>
	/// Assigned in Start rather than Awake, so it is null until this object's Start has run, and
	/// Hide destroys the object without clearing it.
	/// </summary>
	public static ChooseComand Instance{ get; private set; }

	/// <summary>
	/// Seconds left before the round starts; Update lowers it once per tick, PlayerConnected resets
	/// it to 10 while it runs, and ChooseRedComand adds 15 in Invasion. Once it reaches zero,
	/// CheckToStartTimer never re-arms, and a later team choice starts the round at once.
	/// </summary>
	public int TimerCountDown = 15;
	/// <summary>
	/// Starting at 6 means the first tick that passes the one-second check in Update already picks
	/// a spectator camera.
	/// </summary>
	public int TimerFlyCamera = 6;
	public bool IChooseComand;
	public bool TimerStartRound;
	public bool LobbyIsDead;
	public bool IsStartRound;
	/// <summary>
	/// Time.time of the last countdown tick; the countdown advances only once more than a second
	/// has passed since then.
	/// </summary>
	public float TimerComand;
	public float TimerFloatFlyCamera;
	public int NumDots = 1;
	public Text InfoText;
	/// <summary>
	/// Maps a network ID to a player name; AddPlayer never puts the same ID in both this and
	/// PlayerBlue.
	/// </summary>
	public Dictionary <string, string> PlayerRed = new Dictionary <string, string> ();
	public Dictionary <string, string> PlayerBlue = new Dictionary <string, string> ();
	public GameObject BlueTeamPanel;
	public GameObject RedTeamPanel;
	public GameObject DeathmatchPanel;
	public GameObject StartButtonRedTeam;
	public GameObject StartButtonBlueTeam;
	public GameObject BackButton;
	public GameObject PlayerNamePrefab;
	/// <summary>
	/// Name tags, each renamed to its player's NetID so DeletePlayer can find it by name.
	/// </summary>
	public List<GameObject> AllPlayers = new List<GameObject> ();
	public GameObject GameCanvas;
	public GameObject BlueTeamPanelGO;
	public GameObject RedTeamPanelGO;
	public GameObject DeathmatchPanelGO;
	public GameObject SurvPanelGO;
	public GameObject InfectedPanelGO;
	public GameObject SurvPanel;
	public GameObject InfectedPanel;
	public GameObject StartButtonDeathmatch;
	public GameObject StratButtonSurv;
	public GameObject StartButtonInfected;

	public Text DeathmatchText;

	/// <summary>
	/// Time of the last dots update; StartRound's branch in Update pushes it far ahead so the
	/// waiting message stops overwriting InfoText.
	/// </summary>
	public float MyTime;

	void Start ()
	{
		Debug.LogError ("Level Loaded, Enjoy :)");
		Instance = this;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Target display 1 is the second display, so the game canvas stays off the main screen
		// until Hide sets it back to 0.
		GameCanvas.GetComponent<Canvas>().targetDisplay = 1;

		if (GameInfo.GameMode == "DM" || GameInfo.GameMode == "Builder") {
			// Panels are hidden by shrinking them to zero scale rather than by deactivating them.
			BlueTeamPanelGO.transform.localScale = new Vector3 (0, 0, 0);
			RedTeamPanelGO.transform.localScale = new Vector3 (0, 0, 0);
			InfectedPanelGO.transform.localScale = new Vector3 (0, 0, 0);
			SurvPanelGO.transform.localScale = new Vector3 (0, 0, 0);

			if (GameInfo.GameMode == "Builder") {
				if (GameInfo.Lang == "RU")
					DeathmatchText.text = GameLang.BuilderRU;
				else if (GameInfo.Lang == "UA")
					DeathmatchText.text = GameLang.BuilderUA;
				else
					DeathmatchText.text = GameLang.BuilderEN;
			}
		} else if (GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion") {
			BlueTeamPanelGO.transform.localScale = new Vector3 (0, 0, 0);
			RedTeamPanelGO.transform.localScale = new Vector3 (0, 0, 0);
			DeathmatchPanelGO.transform.localScale = new Vector3 (0, 0, 0);

			// In Infection the master client is put on the Terror team automatically and cannot
			// pick.
			if (PhotonNetwork.isMasterClient && GameInfo.GameMode == "Infection") {
					ChooseRedComand ();
					StartButtonInfected.SetActive (false);
			} 
		} else {
			DeathmatchPanelGO.transform.localScale = new Vector3 (0, 0, 0);
			InfectedPanelGO.transform.localScale = new Vector3 (0, 0, 0);
			SurvPanelGO.transform.localScale = new Vector3 (0, 0, 0);
			StartButtonBlueTeam.SetActive (false);
			StartButtonRedTeam.SetActive (false);
		}

		TimerComand = Time.time;
		if (PhotonNetwork.isMasterClient) {
			CheckBalance ();
		} else {
			// In these modes a non-master client runs its first balance check 4 seconds later
			// instead of right away.
			if (GameInfo.GameMode == "TDM" || GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Classic" || GameInfo.GameMode == "Invasion")
				Invoke ("CheckBalance", 4f);
			else
				CheckBalance ();

			PhotonClient.Instance.AskAllPlayersInGame ();
		}
		// Clears the map-loading flag after 7 seconds no matter how loading went.
		Invoke ("StopCheckLive", 7.0f);

		if (Options.SoundOn)
			AudioListener.volume = 1.0f;
		else
			AudioListener.volume = 0.0f;

		if (GameInfo.Lang == "RU")
			InfoText.text = MenuLang.WaitStartRoundRU;
		else if (GameInfo.Lang == "UA")
			InfoText.text = MenuLang.WaitStartRoundUA;



		if (LevelAnalytics.Instance) {
            LevelAnalytics.Instance.LogStartRoundOnMap(GameInfo.GameMap, GameInfo.GameMode);
        }
	}

	/// <summary>
	/// A two-step liveness check. On a non-master client, the first call sets LobbyIsDead and sends
	/// a live packet; if the flag is still set on the next call, the game quits with "Server was
	/// closed". A master client quits on the first call.
	/// </summary>
	public void CheckLobbyLive () 
	{
		Debug.Log ("Ask Lobby Live Packet " + Time.time);
		if (LobbyIsDead) {
			GameInfo.ErrorMessage = "Server was closed";
			GameInfo.Instance.CriticalQuitGame ();
		}
		else if (PhotonNetwork.isMasterClient) {
			Debug.Log ("MasterExit on LOAD!");
			GameInfo.ErrorMessage = "Server was closed";
			GameInfo.Instance.CriticalQuitGame ();
		} else {
			LobbyIsDead = true;
			PhotonClient.Instance.LobbyLivePacket ();
		}
	}

	public void StopCheckLive () {
		Engine.Instance.MapIsLoading = false;
	}

	// Update is called once per frame
	void Update ()
	{
		// For example, with TimerCountDown at 15 the message shows 15 down to 1 over about 15
		// seconds, and the tick that finds 0 calls StartRound.
		if (TimerStartRound && TimerComand + 1.0f < Time.time) {	
			if (TimerCountDown > 0) {
				if (GameInfo.Lang == "RU")
					InfoText.text = MenuLang.StartRoundRU + TimerCountDown + "...";
				else if (GameInfo.Lang == "UA")
					InfoText.text = MenuLang.StartRoundUA + TimerCountDown + "...";
				else
					InfoText.text = "GAME WILL START IN " + TimerCountDown + "...";
				TimerComand = Time.time;
				TimerCountDown--;
			} else {	
				StartRound ();
				TimerStartRound = false;
				MyTime = Time.time + 10000000;
			}
		} else if (!TimerStartRound && MyTime + 1.0f < Time.time) {	
			MyTime = Time.time;
			// NumDots cycles 1, 2, 3, 1, showing two, three and then one dot; each branch returns
			// early, which skips the camera step for that frame.
			if (NumDots == 1) {
				if (GameInfo.Lang == "RU")
					InfoText.text = MenuLang.WaitStartRoundRU + "..";
				else if (GameInfo.Lang == "UA")
					InfoText.text = MenuLang.WaitStartRoundUA + "..";
				else
					InfoText.text = "WAITING FOR MORE PLAYERS..";
				NumDots++;	
				return;
			} else if (NumDots == 2) {
				if (GameInfo.Lang == "RU")
					InfoText.text = MenuLang.WaitStartRoundRU + "...";
				else if (GameInfo.Lang == "UA")
					InfoText.text = MenuLang.WaitStartRoundUA + "...";
				else
					InfoText.text = "WAITING FOR MORE PLAYERS...";		
				NumDots++;	
				return;
			} else if (NumDots == 3) {
				if (GameInfo.Lang == "RU")
					InfoText.text = MenuLang.WaitStartRoundRU + ".";
				else if (GameInfo.Lang == "UA")
					InfoText.text = MenuLang.WaitStartRoundUA + ".";
				else			
					InfoText.text = "WAITING FOR MORE PLAYERS.";
				NumDots = 1;
				return;
			}
		}	

		
		// TimerFlyCamera counts ticks of just over a second; at 6 a new random spectator camera is
		// chosen and the count restarts.
		if (TimerFloatFlyCamera + 1.0f < Time.time) {	
			TimerFlyCamera++;
			TimerFloatFlyCamera = Time.time;
			
			if (TimerFlyCamera >= 6) {
				SpawnDirector.Instance.SelectAndRandomSpawnEmptyCamera ();
				TimerFlyCamera = 0;
			}
		}
	}

	/// <summary>
	/// Leaves the selection screen: the canvas goes back to display 0, the loading flag and error
	/// message are cleared, and this object is destroyed.
	/// </summary>
	public void Hide ()
	{
		GameCanvas.GetComponent<Canvas>().targetDisplay = 0;
		StopCheckLive ();
		
		GameInfo.ErrorMessage = string.Empty;
		if (gameObject)
			Destroy (gameObject);
	}

	/// <summary>
	/// Spawns only once a team is chosen. The master spawns locally, other clients ask for a new
	/// player, and both schedule CheckSpawnPlayer as a follow-up.
	/// </summary>
	public void StartRound ()
	{
		if (IChooseComand) {
			if (PhotonNetwork.isMasterClient) {
				SpawnDirector.Instance.SpawnPlayer ();
				PhotonClient.Instance.Invoke ("CheckSpawnPlayer", 3f);
			} else {
				PhotonClient.Instance.AskCreateNewPlayer ();
				PhotonClient.Instance.Invoke ("CheckSpawnPlayer", 3.5f);
			}
			GameUI.Instance.ActivateAllObjectsStartRound ();

			LobbyInventory.LevelSilverCoins = 0;
		} else {
			InfoText.text = "PLEASE CHOOSE YOUR TEAM";
		}
	}

	/// <summary>
	/// Before the countdown starts, a join only refreshes the tick time, and on the master it hides
	/// BackButton; during the countdown it restarts the count at 10 seconds.
	/// </summary>
	public void PlayerConnected (string NetIDPlayer)
	{
		if (!TimerStartRound) {
			if (PhotonNetwork.isMasterClient) {
				BackButton.SetActive (false);
			}
			TimerComand = Time.time;
		} else {
			TimerCountDown = 10;
			TimerComand = Time.time;
		}
	}
	
	public void AddPlayer (string NetID, string Name, string TeamID)
	{
		Debug.Log ("Try add player " + Name + " is " + TeamID);
		// "Terror" goes to red and any other TeamID to blue. An ID already in either roster adds
		// nothing, but the balance and timer checks below still run.
		if (TeamID == "Terror" && !PlayerRed.ContainsKey (NetID) && !PlayerBlue.ContainsKey (NetID)) {
			Debug.Log ("Added Terror");
			PlayerRed.Add (NetID, Name);
			AllPlayers.Add (Instantiate (PlayerNamePrefab) as GameObject);
			// Red tags go to the deathmatch, infected or red panel depending on the mode; blue
			// tags below mirror this with the survivor and blue panels.
			if (GameInfo.GameMode == "DM")
				AllPlayers [AllPlayers.Count - 1].transform.SetParent (DeathmatchPanel.transform, false);
			else if (GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion")
				AllPlayers [AllPlayers.Count - 1].transform.SetParent (InfectedPanel.transform, false);
			else 
				AllPlayers [AllPlayers.Count - 1].transform.SetParent (RedTeamPanel.transform, false);
			AllPlayers [AllPlayers.Count - 1].name = NetID;
			AllPlayers [AllPlayers.Count - 1].GetComponentInChildren<Text>().text = Name;
		} else if (!PlayerBlue.ContainsKey (NetID) && !PlayerRed.ContainsKey (NetID)) {
			Debug.Log ("Added contra");
			PlayerBlue.Add (NetID, Name);
			AllPlayers.Add (Instantiate (PlayerNamePrefab) as GameObject);
			if (GameInfo.GameMode == "DM")
				AllPlayers [AllPlayers.Count - 1].transform.SetParent (DeathmatchPanel.transform, false);
			else if (GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion")
				AllPlayers [AllPlayers.Count - 1].transform.SetParent (SurvPanel.transform, false);
			else 
				AllPlayers [AllPlayers.Count - 1].transform.SetParent (BlueTeamPanel.transform, false);
			AllPlayers [AllPlayers.Count - 1].name = NetID;
			AllPlayers [AllPlayers.Count - 1].GetComponentInChildren<Text>().text = Name;
		}

		// Only clients that have not picked a team need their buttons re-evaluated, since
		// CheckBalance re-enables them.
		if (!IChooseComand) {
			CheckBalance ();
		}

		CheckToStartTimer();
	}


	public void DeletePlayer (string NetID)
	{
		PlayerRed.Remove (NetID);
		PlayerBlue.Remove (NetID);
		for (int i = 0; i <= AllPlayers.Count - 1; i++) {
			if (AllPlayers [i].name == NetID) {
                Destroy (AllPlayers [i]);
                AllPlayers.RemoveAt (i);
			}
		}

		if (!IChooseComand) {
			CheckBalance ();
		}

		CheckToStartTimer();
	}

	/// <summary>
	/// Offers only the smaller side when one team trails by more than two or when the count is 1 to
	/// 0; otherwise both sides are offered. For example, red 4 and blue 1 give a difference of 3,
	/// so only blue is offered; red 2 and blue 1 offer both.
	/// </summary>
	public void CheckBalance ()
	{
		StartButtonRedTeam.SetActive (false);
		StartButtonBlueTeam.SetActive (false);
		CheckToStartTimer();

		if (GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion") {
			StartButtonInfected.SetActive (false);
			StratButtonSurv.SetActive (false);
		}

		if (PlayerRed.Count == 0 && PlayerBlue.Count == 1) {
			StartButtonRedTeam.SetActive (true);
			if (GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion") {
				StartButtonInfected.SetActive (true);
			}
		} else if (PlayerRed.Count == 1 && PlayerBlue.Count == 0) {
			StartButtonBlueTeam.SetActive (true);
			if (GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion") {
				StratButtonSurv.SetActive (true);
			}
		} else if (PlayerRed.Count - PlayerBlue.Count > 2) {
			StartButtonBlueTeam.SetActive (true);
			if (GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion") {
				StratButtonSurv.SetActive (true);
			}
		} else if (PlayerBlue.Count - PlayerRed.Count > 2) {
			StartButtonRedTeam.SetActive (true);
			if (GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion") {
				StartButtonInfected.SetActive (true);
			}
		} else {
			StartButtonRedTeam.SetActive (true);
			StartButtonBlueTeam.SetActive (true);
			if (GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion") {
				StratButtonSurv.SetActive (true);
			}
			if (GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion") {
				StartButtonInfected.SetActive (true);
			}
		}
	}

	public void CheckToStartTimer()
	{
		// The countdown needs at least two listed players, or one in Builder, and it only starts
		// once this client has picked a team. Once it has run out the round is on, and it does not
		// start again.
		if (TimerCountDown <= 0)
			return;
		if (PlayerRed.Count + PlayerBlue.Count > 1 && !TimerStartRound && IChooseComand && GameInfo.GameMode != "Builder") {
			TimerStartRound = true;
		} else if (PlayerRed.Count + PlayerBlue.Count > 0 && !TimerStartRound && IChooseComand && GameInfo.GameMode == "Builder") {
			TimerStartRound = true;
		}
	}

	/// <summary>
	/// The order matters: IChooseComand is set before StartRound so a late joiner spawns, and the
	/// final AddPlayer registers this client under its Photon ID, which also lets CheckToStartTimer
	/// arm the countdown.
	/// </summary>
	public void ChooseRedComand ()
	{
		PhotonClient.Instance.ChooseComandInGame (GameInfo.PlayerName, "Terror");
		GameInfo.PlayerID = "Terror";
		IChooseComand = true;
		StartButtonRedTeam.SetActive (false);
		StartButtonBlueTeam.SetActive (false);

		if (GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion" || GameInfo.GameMode == "Infection") {
			StartButtonInfected.SetActive (false);
			StratButtonSurv.SetActive (false);
			GameInfo.Zombie = true;
			GameInfo.WasZombie = true;
		}
		StartButtonDeathmatch.SetActive (false);

		if (GameInfo.GameMode == "Invasion" && !IsStartRound)
			TimerCountDown +=15;


		if (TimerCountDown <= 0) {
			StartRound ();
		}
		AddPlayer (PhotonNetwork.player.ID.ToString (), GameInfo.PlayerName, "Terror");
	}


	/// <summary>
	/// Mirrors ChooseRedComand for the Contra team, but clears the zombie flags only in Zombie and
	/// Invasion.
	/// </summary>
	public void ChooseBlueComand ()
	{
		PhotonClient.Instance.ChooseComandInGame (GameInfo.PlayerName, "Contra");
		GameInfo.PlayerID = "Contra";
		IChooseComand = true;
		StartButtonRedTeam.SetActive (false);
		StartButtonBlueTeam.SetActive (false);

		if (GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion") {
			StartButtonInfected.SetActive (false);
			StratButtonSurv.SetActive (false);
			GameInfo.Zombie = false;
			GameInfo.WasZombie = false;
		}
		StartButtonDeathmatch.SetActive (false);
		if (TimerCountDown <= 0) {
				StartRound ();
			}
		AddPlayer (PhotonNetwork.player.ID.ToString (), GameInfo.PlayerName, "Contra");
		// The survivor button is hidden again after registering in Infection and Invasion.
		if (GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Invasion") {
			StratButtonSurv.SetActive (false);
		}
	}

	/// <summary>
	/// Hands quitting over to GameInfo.QuitGame.
	/// </summary>
	public void ExitGame ()
	{
		GameInfo.Instance.QuitGame ();
	}
}
