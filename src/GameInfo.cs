using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// The player's session and profile (static, so it outlives scene loads) and the way from the
/// lobby into a match and back: connecting to Photon, joining or creating a room, loading the
/// match, filling the room lists, leaving. The object itself is kept across scene loads.
/// </summary>
public class GameInfo : MonoBehaviour
{
	public static GameInfo Instance { get; private set; }

	public static string PlayerName = string.Empty;
	public static string Password = string.Empty;
	/// <summary>"RU", "UA", anything else is English.</summary>
	public static string Lang = "EN";
	/// <summary>The Photon region (a CloudRegionCode name); any other value lets Photon choose.</summary>
	public static string Region = string.Empty;
	public static bool LogInUser;

	public static string GameMode = "TDM";
	public static string GameMap = "Dusty";
	/// <summary>The local player's team: "Terror" or "Contra".</summary>
	public static string PlayerID = "Terror";
	public static string PlayerNeedID = "Terror";
	public static bool Zombie;
	public static bool WasZombie;
	public static bool WasMaster;
	/// <summary>The player who created the room; rooms he creates next carry the same id.</summary>
	public static string MasterID = string.Empty;
	public static string RoomPassw = string.Empty;
	public static bool NotChangeMap;
	public static int TryConnectionsToRoom = 3;
	public static bool ErrorConnection;
	public static bool RestartLevel;
	/// <summary>Shown by the lobby when it comes back from a match.</summary>
	public static string ErrorMessage = string.Empty;

	public static int PlayerLevel;
	public static int Experience;
	public static int KillsTotal;
	public static int DeathTotal;
	public static int HeadShots;
	public static int TotalRounds;
	public static int GoldSpend;
	public static int GoodsByed;
	public static int WatchedRewards;
	public static int Feedback;
	public static int FollowSocial;
	public static int DayAward;
	public static int NumDayAward;
	public static PlayerSkin MySkin;

	/// <summary>The profile before the match, so the match's progress can be shown.</summary>
	public static int OldExperience;
	public static int OldKillsTotal;
	public static int OldDeathTotal;

	/// <summary>Silver for a kill, by game mode.</summary>
	public static int AddedCoinsKillDM = 5;
	public static int AddedCoinsKillTDM = 5;
	public static int AddedCoinsKillClassic = 10;
	public static int AddedCoinsKillInvasion = 3;

	public static int VersionCode = 1;
	public static string StoreURL = string.Empty;

	/// <summary>Body materials in PlayerSkin order, per team, and the zombies'.</summary>
	public Material[] TerrorSkins = new Material[0];
	public Material[] ContraSkins = new Material[0];
	public Material ZombieSkin;
	public Material ZombiePapaSkin;
	/// <summary>Rank badges, lowest rank first.</summary>
	public Sprite[] RankSprites = new Sprite[0];

	const byte MaxPlayersInRoom = 10;
	/// <summary>The room properties the lobby lists (every room carries them: its own and other players').</summary>
	public static readonly string[] RoomKeys = { "type", "map", "Pass", "NoRotation", "MasterID" };

	static readonly string[] RanksEN = { "Cadet", "Trainee", "Private", "Corporal", "Staff Sergeant", "Sergeant", "First Sergeant",
		"Sergeant Major", "Third Lieutenant", "Lieutenant", "First Lieutenant", "Captain", "Captain 1st Grade", "Captain 2nd Grade",
		"Major", "Major 1st Grade", "Major 2nd Grade", "Lieutenant Colonel", "Lieutenant Colonel 1st Grade", "Lieutenant Colonel 2nd Grade",
		"Colonel", "Colonel 1st Grade", "Colonel 2nd Grade", "Brigadier", "Major General", "Lieutenant General", "General", "Commander",
		"Marshal", "Field Marshal", "Generalissimo" };
	static readonly string[] RanksRU = { MenuLang.CadetRU, MenuLang.TraineeRU, MenuLang.PrivateRU, MenuLang.CorporalRU, MenuLang.StaffSgtRU,
		MenuLang.SergeantRU, MenuLang.FirstSgtRU, MenuLang.SgtMajorRU, MenuLang.ThirdLieutenantRU, MenuLang.LieutenantRU,
		MenuLang.FirstLieutenantRU, MenuLang.CaptainRU, MenuLang.CaptainGrade1RU, MenuLang.CaptainGrade2RU, MenuLang.MajorRU,
		MenuLang.MajorGrade1RU, MenuLang.MajorGrade2RU, MenuLang.LieutenantColonelRU, MenuLang.LieutenantColonelGrade1RU,
		MenuLang.LieutenantColonelGrade2RU, MenuLang.ColonelRU, MenuLang.ColonelGrade1RU, MenuLang.ColonelGrade2RU, MenuLang.BrigaderRU,
		MenuLang.MajorGeneralRU, MenuLang.LieutenantGeneralRU, MenuLang.GeneralRU, MenuLang.CommanderRU, MenuLang.MarshalRU,
		MenuLang.FieldmarshalRU, MenuLang.GeneralissimoRU };
	static readonly string[] RanksUA = { MenuLang.CadetUA, MenuLang.TraineeUA, MenuLang.PrivateUA, MenuLang.CorporalUA, MenuLang.StaffSgtUA,
		MenuLang.SergeantUA, MenuLang.FirstSgtUA, MenuLang.SgtMajorUA, MenuLang.ThirdLieutenantUA, MenuLang.LieutenantUA,
		MenuLang.FirstLieutenantUA, MenuLang.CaptainUA, MenuLang.CaptainGrade1UA, MenuLang.CaptainGrade2UA, MenuLang.MajorUA,
		MenuLang.MajorGrade1UA, MenuLang.MajorGrade2UA, MenuLang.LieutenantColonelUA, MenuLang.LieutenantColonelGrade1UA,
		MenuLang.LieutenantColonelGrade2UA, MenuLang.ColonelUA, MenuLang.ColonelGrade1UA, MenuLang.ColonelGrade2UA, MenuLang.BrigaderUA,
		MenuLang.MajorGeneralUA, MenuLang.LieutenantGeneralUA, MenuLang.GeneralUA, MenuLang.CommanderUA, MenuLang.MarshalUA,
		MenuLang.FieldmarshalUA, MenuLang.GeneralissimoUA };

	/// <summary>Between ConnectToLobby and arriving in the Photon lobby.</summary>
	bool connecting;
	/// <summary>Set when a match is left, until the lobby scene is up again.</summary>
	bool backFromMatch;

	void Awake()
	{
		// The menu scene is loaded again after each match; the kept object stays the one.
		if (Instance && Instance != this)
		{
			Destroy(this);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	void Update()
	{
		// The lobby screens choose what to do (PLobby.MyLoobyState) after asking to connect, so
		// the choice is read once the client is in the Photon lobby. A lost or not yet finished
		// disconnection is connected again.
		if (connecting && PhotonNetwork.connectionState == ConnectionState.Disconnected)
			Connect();
		else if (connecting && PhotonNetwork.insideLobby)
		{
			connecting = false;
			EnterFromLobby();
		}
		if (backFromMatch && PLobby.Instance)
		{
			backFromMatch = false;
			PLobby.Instance.LoadLobbyFromLevel();
		}
	}

	public void ConnectToLobby()
	{
		connecting = true;
		if (PhotonNetwork.connectionState == ConnectionState.Disconnected)
			Connect();
	}

	void Connect()
	{
		PhotonNetwork.playerName = PlayerName;
		CloudRegionCode region;
		if (System.Enum.TryParse(Region, true, out region))
			PhotonNetwork.ConnectToRegion(region, VersionCode.ToString());
		else
			PhotonNetwork.ConnectUsingSettings(VersionCode.ToString());
	}

	/// <summary>Drops the pending step; the caller disconnects.</summary>
	public void StopConnecting()
	{
		connecting = false;
	}

	void EnterFromLobby()
	{
		if (PLobby.MyLoobyState == PLobbyState.QuickGame)
		{
			// A quick game goes into an open room of the chosen mode without a password, or makes one.
			RoomPassw = string.Empty;
			NotChangeMap = false;
			StroeGameProgress();
			PhotonNetwork.JoinRandomRoom(new Hashtable { { "type", GameMode }, { "Pass", string.Empty } }, 0);
		}
		else if ((PLobby.MyLoobyState == PLobbyState.LobbyPanel || PLobby.MyLoobyState == PLobbyState.ConnectingRoom) && RoomsBrowser.Instance)
			RoomsBrowser.Instance.Show();
		else if (PLobby.MyLoobyState == PLobbyState.ShowGameProgress && GameProgress.Instance)
			GameProgress.Instance.ShowGameProgress();
	}

	void OnPhotonRandomJoinFailed(object[] codeAndMsg)
	{
		CreateRoom();
	}

	/// <summary>Creates a room of GameMode on GameMap, with this player as its master.</summary>
	void CreateRoom()
	{
		MasterID = PlayerName;
		RoomOptions options = new RoomOptions();
		options.MaxPlayers = MaxPlayersInRoom;
		options.CustomRoomProperties = new Hashtable { { "type", GameMode }, { "map", GameMap }, { "Pass", RoomPassw }, { "NoRotation", NotChangeMap }, { "MasterID", MasterID } };
		options.CustomRoomPropertiesForLobby = RoomKeys;
		PhotonNetwork.CreateRoom(PlayerName + " " + Random.Range(100, 1000), options, TypedLobby.Default);
	}

	void OnPhotonJoinRoomFailed(object[] codeAndMsg)
	{
		ErrorConnection = true;
		if (PLobby.Instance)
			PLobby.Instance.ShowAlertPanel(Lang == "RU" ? MenuLang.ErrorJoinRU : Lang == "UA" ? MenuLang.ErrorJoinUA : "Error join. Try later");
		if (RoomsBrowser.Instance)
			RoomsBrowser.Instance.Show();
	}

	/// <summary>Takes the room's settings and loads the match.</summary>
	void OnJoinedRoom()
	{
		Hashtable p = PhotonNetwork.room.customProperties;
		GameMode = p["type"] as string ?? GameMode;
		GameMap = p["map"] as string ?? GameMap;
		RoomPassw = p["Pass"] as string ?? string.Empty;
		NotChangeMap = Equals(p["NoRotation"], true);
		MasterID = p["MasterID"] as string ?? MasterID;
		PhotonNetwork.LoadLevel(1);
	}

	/// <summary>Fills the room browser and the list of rooms to follow a master into.</summary>
	void OnReceivedRoomListUpdate()
	{
		if (RoomsBrowser.Instance)
			RoomsBrowser.Instance.AllRooms.Clear();
		if (AllRandomRooms.Instance)
			AllRandomRooms.Instance.AllRooms.Clear();
		int ping = PhotonNetwork.GetPing();
		foreach (RoomInfo room in PhotonNetwork.GetRoomList())
		{
			Hashtable p = room.customProperties;
			string master = p["MasterID"] as string, map = p["map"] as string, mode = p["type"] as string, pass = p["Pass"] as string ?? string.Empty;
			bool noRotation = Equals(p["NoRotation"], true);
			if (RoomsBrowser.Instance)
				RoomsBrowser.Instance.AddRoom(room.name, master, map, mode, room.playerCount, room.maxPlayers, ping, pass, noRotation);
			if (AllRandomRooms.Instance)
				AllRandomRooms.Instance.AddRoom(room.name, master, map, mode, pass, room.playerCount, room.maxPlayers, ping, noRotation);
		}
		if (RoomsBrowser.Instance && RoomsBrowser.Instance.transform.localScale.x > 0)
			RoomsBrowser.Instance.Refresh();
	}

	/// <summary>Leaves the match for the lobby, staying connected.</summary>
	public void QuitGame()
	{
		if (PhotonNetwork.inRoom)
			PhotonNetwork.LeaveRoom();
		BackToLobby();
	}

	/// <summary>Leaves the match and Photon after the connection or the room was lost; ErrorMessage says why.</summary>
	public void CriticalQuitGame()
	{
		PhotonNetwork.Disconnect();
		BackToLobby();
	}

	void BackToLobby()
	{
		Zombie = false;
		backFromMatch = true;
		Application.LoadLevel(0);
	}

	/// <summary>
	/// The rank for an amount of XP: its name in the player's language, badge, number (from 1) and
	/// the XP that ends it. Rank n ends at 50*n*(n+1) XP.
	/// </summary>
	public void GetRankAndGrade(int xp, out string rankName, out Sprite rankSprite, out int rankId, out int xpStage)
	{
		rankId = 1;
		while (rankId < RanksEN.Length && xp >= 50 * rankId * (rankId + 1))
			rankId++;
		xpStage = 50 * rankId * (rankId + 1);
		rankName = (Lang == "RU" ? RanksRU : Lang == "UA" ? RanksUA : RanksEN)[rankId - 1];
		rankSprite = rankId <= RankSprites.Length ? RankSprites[rankId - 1] : null;
	}

	public Material GetPlayerSkinMaterial(string teamId, PlayerSkin skin, bool zombie, bool zombiePapa)
	{
		if (zombie)
			return zombiePapa ? ZombiePapaSkin : ZombieSkin;
		Material[] skins = teamId == "Contra" ? ContraSkins : TerrorSkins;
		return (int)skin < skins.Length ? skins[(int)skin] : null;
	}

	/// <summary>Remembers the profile before a match.</summary>
	public void StroeGameProgress()
	{
		OldExperience = Experience;
		OldKillsTotal = KillsTotal;
		OldDeathTotal = DeathTotal;
		LobbyInventory.OldSilverCoins = LobbyInventory.SilverCoins;
	}

	/// <summary>After the match's progress was shown and kept, the next one counts from here.</summary>
	public void ReStroeGameProgress()
	{
		StroeGameProgress();
	}
}
