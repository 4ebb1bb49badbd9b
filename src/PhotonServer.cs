/*
 * Keeps the match state for a networked game through Photon RPCs: it sends local actions
 * (movement, animation, grenades, blocks, chat, damage) to every client and answers requests from
 * joining or respawning players. Two team lists, LidPlayersContra and LidPlayersTerror, hold the
 * leaderboard; each change to them goes through CalculateScoreAndSortLidBoard, which rescores,
 * sorts and rebuilds the options leaderboard UI. Several leaderboard mutators run on every client
 * but, on the master client, also broadcast a matching "...OnClient" RPC. SendKill ties these
 * together: it updates the leaderboard, rewards the local killer, handles the local victim and, on
 * the master client, schedules a round win through DelayCommandWin and Invoke.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; //Для работы с массивами
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine.UI;

//Этот скрипт отвечает за работу сервера. Синхронизацию персонажей Для создания/удаления игроков и т.п

public class PhotonServer : MonoBehaviour {

	/// <summary>
	/// Set in Awake, so it refers to the last instance awakened; other scripts reach this component
	/// through it.
	/// </summary>
	public static PhotonServer Instance { get; private set; }
	/// <summary>
	/// Guards the delayed round win: SendKill sets it before Invoke schedules SentWinTerror or
	/// SentWinContra, and those methods clear it, so one win is scheduled at a time.
	/// </summary>
	public bool DelayCommandWin;

    /// <summary>
    /// Filled only by CreateAllPlayersLeedBoardForDM from the two team lists; FindAdminRightsPlayer
    /// checks it first.
    /// </summary>
    public List<LeedPlayers> AllLidPlayersDM = new List<LeedPlayers>();
	/// <summary>
	/// Team leaderboard lists keyed by IDPlayer, the PhotonPlayer ID as a string; the ID field of
	/// each entry holds the team name "Contra" or "Terror".
	/// </summary>
	public List<LeedPlayers> LidPlayersContra = new List<LeedPlayers>();
	public List<LeedPlayers> LidPlayersTerror = new List<LeedPlayers>();

    void Awake()
    {
		// No check for an existing instance is made; a second PhotonServer replaces the reference.
		Instance = this;
    }

	private void OnPhotonPlayerConnected(PhotonPlayer player) 
	{

		Debug.Log("Player" + player +"Connected");

		// The master-client branch is empty, so a connection only produces the log line.
		if (PhotonNetwork.isMasterClient)
		{
			
		}
	}



	//Метод для удаления плеера с сервера, вызывается когда игрок неожиданно отсоединился от сервера
	public void OnPhotonPlayerDisconnected(PhotonPlayer player)
	{
		// Order here: remote instances are removed on all clients, then the local leaderboard
		// entry, which on the master client also broadcasts the removal.
		GetComponent<PhotonView>().RPC("DeleteInstancePlayer", PhotonTargets.All, player); 
		Debug.Log("Delete Plyer");
		DeleteLeedBoardEntry(player.ID.ToString());

		// The lobby name list is cleared only while the team-choice screen exists on this client.
		if (ChooseComand.Instance)
		{
			GetComponent<PhotonView>().RPC("LobbyNameDelete", PhotonTargets.All, player.ID.ToString());
		}

	}

	public void BanPlayer(PhotonPlayer player)
	{
		// Targets the given player alone, not PhotonTargets.All.
		GetComponent<PhotonView>().RPC("SendBan", player);
	}


	public void SendChatMessage(string Message)
	{
		// Sender name and team ID come from GameInfo, so the message always carries the local
		// player's identity.
		GetComponent<PhotonView>().RPC("SendChatMessageToAll", PhotonTargets.All, GameInfo.PlayerName, GameInfo.PlayerID, Message);       
	}    

	//Для лобби данные о позиции, этот метод обновляет данные персонажа.
	public void UpdatePlayerPosition(Index index, Vector3 WorldPos, string Animation)
	{   
		GameObject LobbyGO = null;

		// Without a Lobby instance nothing is sent; the Index components go out as separate values
		// along with the lobby's LogIn and ID.
		if (Lobby.Instance) 
		{
			LobbyGO = Lobby.Instance.gameObject;                   
		}


		if (LobbyGO != null) {
			GetComponent<PhotonView>().RPC("UpdatePlayerPosition", PhotonTargets.All, index.x, index.y, index.z, WorldPos, 
				LobbyGO.GetComponent<Lobby>().LogIn, LobbyGO.GetComponent<Lobby>().ID, Animation); 
		}       
	}

	//Метод для спауна игрока при входе в лобби. Происходит проверка запущено ли лобби или игра
	[PunRPC]
	public void IsLobbyLive(PhotonPlayer player)
	{   

		// Replies only to the asking player with a LobbyIsLive RPC.
		GetComponent<PhotonView>().RPC("LobbyIsLive", player);
		Debug.Log ("Ask Lobby Live Packet");


	}
		
	[PunRPC]
	public void AskServerTime(PhotonPlayer player, string Name, string ID)
	{

		// Only the master client answers, and never in Builder mode; it also shows its own time
		// panel before broadcasting the clock.
		if (PhotonNetwork.isMasterClient && GameInfo.GameMode != "Builder") 
		{
			GameUI.Instance.TimePanelGO.SetActive(true);
			// Team panels and respawn data are refreshed in every mode except DM (Builder was
			// already excluded above).
			if (GameInfo.GameMode != "DM" && GameInfo.GameMode != "Builder") 
			{				
				GameUI.Instance.TeamPanelGO.SetActive(true);
				TeamRespawn.Instance.RenewData();
			}
			// Broadcasts the master's current Minutes and Seconds so all clients align their
			// timers to it.
			GetComponent<PhotonView>().RPC("SetTime", PhotonTargets.All, GameUI.Instance.TimePanelGO.GetComponent<Timer>().Minutes, GameUI.Instance.TimePanelGO.GetComponent<Timer>().Seconds);
			Debug.Log ("AskServerTime");

		
		}
        
	}

	public void SendChangeAdminRights(string PlayerName, bool AdminRights)
	{
		GetComponent<PhotonView>().RPC("ChangeRights", PhotonTargets.All, PlayerName, AdminRights); 
	}

	[PunRPC]
	public void ChangeRights(string PlayerName, bool AdminRights, PhotonMessageInfo info)
	{
		// Only the master client gives or takes edit rights.
		if (!info.sender.isMasterClient)
			return;
		// Runs on every client that receives the RPC, so each keeps its own leaderboard AllowEdit
		// flags in step.
		ChangeAdminRights(PlayerName, AdminRights);
	}

	[PunRPC]
	public void AddPlayerLeedboard(PhotonPlayer player, string playerID, string Name, string ID, bool AdminRights)
	{
		// The RPC's argument order differs from AddLeadBoardEmptyEntry's: playerID becomes
		// IDPlayer and ID becomes the team name.
		AddLeadBoardEmptyEntry(playerID, ID, Name, AdminRights, player);
	}





	[PunRPC]
	public void AskTeamCount(PhotonPlayer player)
	{		
		// Answers only when both team singletons exist and this is the master client; the result
		// goes to all clients, not just the asker.
		if (TeamRespawn.Instance && TeamWin.Instance && PhotonNetwork.isMasterClient) 
		{			
			GetComponent<PhotonView>().RPC("SetTeamCount", PhotonTargets.All, 
				TeamRespawn.Instance.RespawnContra, 
				TeamRespawn.Instance.RespawnTerror, 
				TeamWin.Instance.WinContra, 
				TeamWin.Instance.WinTerror);
		}
	}

	[PunRPC]
	//Уменьшает количество воскрешений данной команды на 1
	public void DecrementTeamCountToServer(PhotonPlayer player, string TeamID)
	{
		// Any TeamID other than "Terror" decrements the Contra respawn count.
		if (TeamID == "Terror") 
		{
			TeamRespawn.Instance.RespawnTerror--;
			TeamRespawn.Instance.RenewData();
		} 
		else 
		{
			TeamRespawn.Instance.RespawnContra--;
			TeamRespawn.Instance.RenewData();
		}

		// Respawn and win counts are broadcast after each decrement so every client shows the new
		// totals.
		GetComponent<PhotonView>().RPC("SetTeamCount", PhotonTargets.All, 
			TeamRespawn.Instance.RespawnContra, 
			TeamRespawn.Instance.RespawnTerror, 
			TeamWin.Instance.WinContra, 
			TeamWin.Instance.WinTerror);

		// Infection, Classic and Invasion end rounds elsewhere (the live-player checks in
		// SendKill), so their branch is left empty.
		if (GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Classic" || GameInfo.GameMode == "Invasion")
		{
			
		} 
		else if (TeamRespawn.Instance.RespawnContra <= 0 || TeamRespawn.Instance.RespawnTerror <= 0) 
		{                      
			Timer.Instance.Minutes = 0;
			Timer.Instance.Seconds = 0;

			Debug.Log ("Counter or terror are win");

		}

	}

	[PunRPC]
	//Метод для спауна игрока при входе в лобби. Происходит проверка запущено ли лобби или игра
	public void AskAbilityNewPlayer(PhotonPlayer player)
	{

		Debug.LogError ("Ask ability Spawn new player");
		// Replies to the new player alone with the team it needs, the mode and the map, then sends
		// it the full options leaderboard.
		GetComponent<PhotonView>().RPC("SpawnNewPlayer", player, GameInfo.PlayerNeedID, GameInfo.GameMode, GameInfo.GameMap);

		SendOptionsWindowLidboardToPlayer (player);
        
	}

	public void SentWinTeamMatch(string IDTeam, int WinContra, int WinTerror)
	{
		// Broadcasts the winning team together with both updated win totals.
		GetComponent<PhotonView>().RPC("TeamWinMatch", PhotonTargets.All, IDTeam, WinContra, WinTerror);

	}

	public void SentWinTerror()
	{
		// Runs through Invoke from SendKill; clearing the flag first lets a later round schedule
		// its own win.
		DelayCommandWin = false;
		TeamWin.Instance.WinTerror++;
		SentWinTeamMatch ("Terror", TeamWin.Instance.WinContra, TeamWin.Instance.WinTerror);


	}

	public void SentWinContra()
	{
		DelayCommandWin = false;
		TeamWin.Instance.WinContra++;
		SentWinTeamMatch ("Contra", TeamWin.Instance.WinContra, TeamWin.Instance.WinTerror);


	}

	[PunRPC]
	//Метод для спауна игрока при входе в лобби. Происходит проверка запущено ли лобби или игра
	public void AskRebornPlayer(PhotonPlayer player, string PlayerComandID, bool AdminRights)
	{
		// In Infection, Zombie and Invasion the player keeps the team it asked for.
		if (GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Zombie" || GameInfo.GameMode == "Invasion") 
		{
			GetComponent<PhotonView>().RPC("ReSpawnPlayer", player, PlayerComandID);

			ChangeCommandOfPlayer(player.ID.ToString(), PlayerComandID, AdminRights);

			CalculateScoreAndSortLidBoard ();

		} 
		else if (GameInfo.GameMode == "DM")
		{ 
			// DM puts every player on "Contra", so its leaderboard lives in LidPlayersContra.
			GetComponent<PhotonView>().RPC("ReSpawnPlayer", player, "Contra");

			ChangeCommandOfPlayer(player.ID.ToString(), "Contra", AdminRights);

			CalculateScoreAndSortLidBoard ();

		}
		else 
		{
			// Other modes balance teams by leaderboard counts: with 5 Contra and 3 Terror the
			// difference is 2 > 1, so the player goes to Terror; with 4 and 3 the difference is 1
			// and the balanced branch runs.
			int TerrorCount = GetNumTerror();
			int ContraCount = GetNumContra();
			if (ContraCount - TerrorCount > 1)
			{				
				GetComponent<PhotonView>().RPC("ReSpawnPlayer", player, "Terror");

				// GameInfo.PlayerNeedID is changed on this client too, and AskAbilityNewPlayer
				// sends that value to later joiners.
				GameInfo.PlayerNeedID = "Terror";
				ChangeCommandOfPlayer (player.ID.ToString(), "Terror", AdminRights);
				Debug.Log ("Need terror");

				CalculateScoreAndSortLidBoard ();

			}else if (TerrorCount - ContraCount > 1) 
			{
				GetComponent<PhotonView>().RPC("ReSpawnPlayer", player, "Contra");

				GameInfo.PlayerNeedID = "Contra";
				ChangeCommandOfPlayer (player.ID.ToString(), "Contra", AdminRights);
				Debug.Log ("Need Contra");

				CalculateScoreAndSortLidBoard ();

			} else 
			{
				// An empty team name is sent and the leaderboard is left unchanged when teams are
				// within one player.
				GetComponent<PhotonView>().RPC("ReSpawnPlayer", player, "" );
				Debug.Log ("Balance perfect");
			}
		}

	}

	public void DeletePlayerForRespawn()
	{
		// Deletes the local player's instance on every client, including this one.
		GetComponent<PhotonView>().RPC("DeleteInstancePlayer", PhotonTargets.All, PhotonNetwork.player);
	}

	//Метод вызывает создание игрока на стороне всех клиентов.
	public void CreatePlayer(string PlayerName, string PlayerID, string PlayerAnim, int Level, Vector3 position, Quaternion direction, bool Zombie, bool ZombiePapa, int Skin)
	{
		// Position and rotation are sent as separate floats (x, y, z and x, y, z, w), and
		// PhotonNetwork.player is sent first to identify the owner.
		GetComponent<PhotonView>().RPC("CreateInstancePlayer", PhotonTargets.All, PhotonNetwork.player, PlayerName, PlayerID, PlayerAnim, Level, position.x, position.y, position.z, direction.x, direction.y, direction.z, direction.w, Zombie, ZombiePapa, Skin);
	}

	//Метод отправляет на сервер текущие позиции и вызывает перемещение на стороне клиентов
	public void SendCoordinatesToAllEnemies(Vector3 position, string PlayerName, string ID, string Animation, int Level, bool Zombie, bool ZombiePapa, int Skin)
	{
		// Sent to all clients each call with the full identity and look data, not only the
		// position.
		GetComponent<PhotonView>().RPC("MoveInstancePlayer", PhotonTargets.All, PhotonNetwork.player, PlayerName, ID, Animation, Level, position.x, position.y, position.z, Zombie, ZombiePapa, Skin);
	}

	//Метод отправляет на сервер полученный вращения персонажа и вызывает перемещение на стороне клиентов
	public void SendRotationToAllEnemies(Quaternion rotation, string PlayerName, string ID, string Animation)
	{
		GetComponent<PhotonView>().RPC("RotateInstancePlayer", PhotonTargets.All, PhotonNetwork.player, PlayerName, ID, Animation, rotation.x, rotation.y, rotation.z, rotation.w);
        
	}

	//Метод отправляет на сервер полученный вращения камеры и вызывает перемещение на стороне клиентов
	public void SendRotationCameraToAllEnemies(float Angle, string PlayerName, string ID, string Animation)
	{
		// Only a single camera angle is sent, not a full rotation.
		GetComponent<PhotonView>().RPC("RotateCameraPlayer", PhotonTargets.All, PhotonNetwork.player, PlayerName, ID, Animation, Angle);

	}

	//Метод отправляет на сервер анимацию персонажа и вызывает ее на стороне клиентов
	public void SendAnimationToAllEnemies(string Animation)
	{
		GetComponent<PhotonView>().RPC("SendAnimationPlayer", PhotonTargets.All, PhotonNetwork.player, Animation);

	}

	//Метод для скрытия персонажа при сеттинге
	public void HidePlayer()
	{
		GetComponent<PhotonView>().RPC("HideRemotePlayer", PhotonTargets.All, PhotonNetwork.player);
	}

	//Метод для показа персонажа после сеттинга
	public void ShowPlayer()
	{
		GetComponent<PhotonView>().RPC("ShowRemotePlayer", PhotonTargets.All, PhotonNetwork.player);
	}

	//Метод получает данные о позиции синхронизирует ее на всех клиетах
	public void SendCoordinatesThrowGrenade(Vector3 PositionOfGrenade, Quaternion RotationOfGrenade, Vector3 Impulse)
	{
		// The thrower's name from GameInfo is attached, along with the spawn pose and impulse.
		GetComponent<PhotonView>().RPC("SendCoordinatesGrenade", PhotonTargets.All, PhotonNetwork.player, PositionOfGrenade, RotationOfGrenade, Impulse, GameInfo.PlayerName);
	}

	public void SendCoordinatesGob(Vector3 PositionOfGrenade, Quaternion RotationOfGrenade, Vector3 Impulse)
	{
		GetComponent<PhotonView>().RPC("SendCoordinatesGob", PhotonTargets.All, PhotonNetwork.player, PositionOfGrenade, RotationOfGrenade, Impulse, GameInfo.PlayerName);
	}

	//Метод получает данные о позиции синхронизирует ее на всех клиетах
	public void SendCoordinatesLaunchRocket(Vector3 PositionOfGrenade, Quaternion RotationOfGrenade, Vector3 Impulse)
	{
		// Shares the grenade signature; only the RPC name differs.
		GetComponent<PhotonView>().RPC("SendCoordinatesRocket", PhotonTargets.All, PhotonNetwork.player, PositionOfGrenade, RotationOfGrenade, Impulse, GameInfo.PlayerName);
	}

	//Метод отправляет на сервер урон противнику и передает его всем клиентам
	public void SendDamageToEnemy(string NetIDEnemyToDamage, string NameEnemyToDamage, float Damage, string Weapoon, bool Headshoot = false)
	{
		// The sender's Photon ID, team ID and experience go with the damage so the receiver can
		// credit the killer.
		GetComponent<PhotonView>().RPC("SendDamage", PhotonTargets.All, NetIDEnemyToDamage, 
			Damage, GameInfo.PlayerName, PhotonNetwork.player.ID.ToString(), GameInfo.PlayerID, Weapoon, 
			GameInfo.Experience, Headshoot);
	}

	//Метод обрабатывает убийство игрока
	[PunRPC]
	public void SendKill(PhotonPlayer player, string KilledPlayer, string NetIDKilled, string TeamIDKilled, float Damage, string Weapoon, 
		string Killer, string TeamIDKiller, string KillerNetID, int KillerXP, bool Headshoot, bool AdminRights)
	{
        
		// Leaderboard update: a real kill counts against the victim and for the killer, a suicide
		// only marks the victim dead.
		if (Weapoon != "Suicided") 
		{           
			RenewLeadBoardInfo(player, NetIDKilled, TeamIDKilled, KilledPlayer, KillerNetID, TeamIDKiller, Killer, AdminRights);
		}
		else 
		{            
			DeadSuicidedPlayer (player, NetIDKilled, TeamIDKilled, KilledPlayer, AdminRights);
		}

		// The killer is matched by display name, so this block runs only on the client whose
		// GameInfo.PlayerName equals Killer.
		if (Killer == GameInfo.PlayerName && Weapoon != "Suicided")
		{                        

			GameUI.Instance.GoldRevenueGO.SetActive(true);



			int AddedCoinsKill = 0;

			// Coin reward by mode; any mode other than DM, Invasion or Classic uses the TDM value.
			if (GameInfo.GameMode == "DM")
			{
				AddedCoinsKill = GameInfo.AddedCoinsKillDM;
			}
			else if (GameInfo.GameMode == "Invasion") 
			{
				AddedCoinsKill = GameInfo.AddedCoinsKillInvasion;
			}
			else if (GameInfo.GameMode == "Classic") 
			{
				AddedCoinsKill = GameInfo.AddedCoinsKillClassic;
			}
			else 
			{
				AddedCoinsKill = GameInfo.AddedCoinsKillTDM;
			}

			LobbyInventory.LevelSilverCoins = LobbyInventory.LevelSilverCoins + AddedCoinsKill;
			GameUI.Instance.GoldRevenueGO.GetComponentInChildren<Text>().text = "+" + AddedCoinsKill;

			GameUI.Instance.RemoveGoldRevenue();


			// XP grows with level: 5 / (30 / (30 + level)) equals 5 × (30 + level) / 30; level 0
			// gives 5, level 30 gives 10, and level 3 gives 5.5, which the int cast cuts to 5.
			float GrowthXP = (5f / (30f / (30f + GameInfo.PlayerLevel)));
			if(PShop.Instance){
				PShop.Instance.AddToUserData(DataType.Experience, (int)GrowthXP);   

			}

			if(PShop.Instance){
				PShop.Instance.AddToUserData(DataType.KillsTotal, 1);     
			}



			if (KillerPanel.Instance) 
			{
				KillerPanel.Instance.NewKill (KilledPlayer, TeamIDKilled, Killer, TeamIDKiller, Weapoon);
			}

		} 
		else if (KillerPanel.Instance && Weapoon == "Suicided") 
		{
			KillerPanel.Instance.NewKill ("Suicided", TeamIDKilled, Killer, TeamIDKiller, Weapoon);
		} 
		else if (KillerPanel.Instance && Weapoon != "Suicided") 
		{
			KillerPanel.Instance.NewKill (KilledPlayer, TeamIDKilled, Killer, TeamIDKiller, Weapoon);
		}

		// Victim-only handling: runs on the client whose Photon ID matches the killed player's
		// network ID.
		if (NetIDKilled == PhotonNetwork.player.ID.ToString())
		{
			Debug.Log("============================Player killed by" + Killer + " Weapoon " + Weapoon + " Damage " + Damage);

			if (Weapoon != "Suicided")
			{
				// In Infection and Invasion, dying to "Zombie" or "Gob" moves the player to the
				// Terror side as a zombie.
				if (GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Invasion") 
				{
					if (Weapoon == "Zombie" || Weapoon == "Gob")
					{
						GameInfo.Zombie = true;
						GameInfo.PlayerID = "Terror";
					}
				}

				if (Headshoot)
				{
					PlayerAudio.Instance.HeadShoot();
				}
				else 
				{
					PlayerAudio.Instance.DeathSimply();
				}

				// These fields describe the killer for the death screen; the suicide branch clears
				// the name and type and zeroes the XP.
				SpawnDirector.Instance.KillerHeadshoot = Headshoot;

				SpawnDirector.Instance.DeathNameKiller = Killer;
				SpawnDirector.Instance.DeathDamageToPlayer = (int)Damage;
				SpawnDirector.Instance.DeathType = Weapoon;
				SpawnDirector.Instance.DeathXPLevKiller = KillerXP;
			} 
			else 
			{
				// A suicide in these modes always turns the player into a zombie, whatever the
				// weapon.
				if (GameInfo.GameMode == "Infection" || GameInfo.GameMode == "Invasion") 
				{
					GameInfo.Zombie = true;
					GameInfo.PlayerID = "Terror";

				}

				SpawnDirector.Instance.DeathNameKiller = string.Empty;
				SpawnDirector.Instance.DeathDamageToPlayer = (int)Damage;
				SpawnDirector.Instance.DeathType = string.Empty;
				SpawnDirector.Instance.DeathXPLevKiller = 0;


			}
			// Setting Life to 0 is what makes the local player die here.
			PlayerControl.Instance.Life = 0;
            
		}
        
		// Every client spawns the dead-body prefab, not only the victim's.
		SpawnDirector.Instance.GoDeadPlayerPrefab(KilledPlayer, Damage);       
 
		// Only the master client decides rounds; with no live Contras, Terror wins after 4
		// seconds, otherwise with no live Terrors, Contra wins. An empty team list also counts as
		// zero live players.
		if (PhotonNetwork.isMasterClient && (GameInfo.GameMode == "Classic" || GameInfo.GameMode == "Infection")) 
		{				
			if (CheckNumLiveContras () <= 0 && DelayCommandWin == false) 
			{
				DelayCommandWin = true;
				Invoke ("SentWinTerror", 4);

			}
			else if (CheckNumLiveTerrors () <= 0 && DelayCommandWin == false) 
			{
				DelayCommandWin = true;
				Invoke ("SentWinContra", 4);

			}
            
			Debug.Log (" Undead Contras: " + CheckNumLiveContras () + " Undead terrors: " + CheckNumLiveTerrors ());
		}
        
		if (PhotonNetwork.isMasterClient && GameInfo.GameMode == "Invasion") 
		{				
			if (CheckNumLiveContras () <= 0 && DelayCommandWin == false) 
			{
				DelayCommandWin = true;
				Invoke ("SentWinTerror", 4);

			}
			else if (CheckNumLiveTerrors () <= 0 && TeamRespawn.Instance.RespawnTerror <= 0 && DelayCommandWin == false) 
			{
				DelayCommandWin = true;
				Invoke ("SentWinContra", 4);

			}
            
			Debug.Log (" Undead Contras: " + CheckNumLiveContras () + " Undead terrors: " + CheckNumLiveTerrors ());
		}

	}

	public void DestroyBlock(VoxelInfo voxelInfo)
	{
		// Both the block's index within its chunk and the chunk's index are sent so receivers can
		// find the voxel.
		int ChunkX = voxelInfo.chunk.ChunkIndex.x;
		int ChunkY = voxelInfo.chunk.ChunkIndex.y;
		int ChunkZ = voxelInfo.chunk.ChunkIndex.z;

		// A final value of 0 is sent as the block data for a removal.
		GetComponent<PhotonView>().RPC("DestroyBlock", PhotonTargets.All, voxelInfo.index.x, voxelInfo.index.y, voxelInfo.index.z, ChunkX, ChunkY, ChunkZ, 0);
	}

	public void PlaceBlock(VoxelInfo voxelInfo, ushort data)
	{
		int ChunkX = voxelInfo.chunk.ChunkIndex.x;
		int ChunkY = voxelInfo.chunk.ChunkIndex.y;
		int ChunkZ = voxelInfo.chunk.ChunkIndex.z;

		// The ushort block data is widened to int; values 0 to 65535 are kept as they are.
		GetComponent<PhotonView>().RPC("PlaceBlock", PhotonTargets.All, voxelInfo.index.x, voxelInfo.index.y, voxelInfo.index.z, ChunkX, ChunkY, ChunkZ, (int)data);
	}

	//Метод получает запрос на сендинг информации о почанке с сервера и по сети отправляет на клиенты
	[PunRPC]
	public IEnumerator SendVoxelData(PhotonPlayer player, int chunkx, int chunky, int chunkz)
	{
		//Получим индексы наших данных о чанке
		GameObject chunkObject = ChunkManager.GetChunk(chunkx, chunky, chunkz);

		// If the chunk is not loaded yet, the coroutine waits one frame before spawning it.
		if (chunkObject == null)
		{
			yield return new WaitForEndOfFrame();
		}

		//Создадим Чанк Инфо
		Chunk chunk = ChunkManager.SpawnChunk(chunkx, chunky, chunkz).GetComponent<Chunk>();
		// The chunk is compressed to a string and then sent to the asking player only, as raw
		// bytes.
		string Data = ChunkDataFiles.CompressData(chunk);         

		byte[] dataBytes = GetBytes (Data);
		GetComponent<PhotonView>().RPC("ReceiveVoxelData", player, chunkx, chunky, chunkz, dataBytes);

	}

	private static byte[] GetBytes(string str)
	{
		// Two bytes per char: "ab" becomes 4 bytes, the raw UTF-16 code units in the platform's
		// byte order.
		byte[] bytes = new byte[str.Length * sizeof(char)];
		System.Buffer.BlockCopy(str.ToCharArray(), 0, bytes, 0, bytes.Length);
		return bytes;
	}

	[PunRPC]
	public void PlayerChooseComand(PhotonPlayer player, string Name, string IDComand)
	{
		// Only the master client records a team choice, then broadcasts it with a false final
		// flag.
		if (PhotonNetwork.isMasterClient && ChooseComand.Instance) 
		{
			ChooseComand.Instance.AddPlayer (player.ID.ToString (), Name, IDComand);
			GetComponent<PhotonView> ().RPC ("LobbyNameCommand", PhotonTargets.All, player.ID.ToString (), Name, IDComand, false);

		}
	}

	[PunRPC]
	public void AskAllPlayersForChooseComand(PhotonPlayer player)
	{
		// While the team-choice screen exists, all clients hear of the newcomer, and the newcomer
		// gets every chosen name, the red list as "Terror" and the blue list as "Contra".
		if (ChooseComand.Instance != null) 
		{
			GetComponent<PhotonView>().RPC("NewPlayerConnect", PhotonTargets.All, player);

			foreach(KeyValuePair<string, string> RedPlayer in ChooseComand.Instance.PlayerRed)
			{
				GetComponent<PhotonView>().RPC("LobbyNameCommand", player, RedPlayer.Key, RedPlayer.Value, "Terror", false);
			}
			foreach(KeyValuePair<string, string> BluePlayer in ChooseComand.Instance.PlayerBlue)
			{
				GetComponent<PhotonView>().RPC("LobbyNameCommand", player, BluePlayer.Key, BluePlayer.Value, "Contra", false);
			}
		}

		else if (LidPlayersContra.Count > 0 || LidPlayersTerror.Count > 0)
		{
			int CountContra = LidPlayersContra.Count - 1;
			int CountTerror = LidPlayersTerror.Count - 1;

			for (int i = 0; i <= CountContra; i++)
			{
				GetComponent<PhotonView>().RPC("LobbyNameCommand", player, LidPlayersContra[i].IDPlayer, LidPlayersContra[i].NamePlayer, LidPlayersContra[i].ID, true);

			}

			for (int i = 0; i <= CountTerror; i++)
			{
				GetComponent<PhotonView>().RPC("LobbyNameCommand", player, LidPlayersTerror[i].IDPlayer, LidPlayersTerror[i].NamePlayer, LidPlayersTerror[i].ID, true);

			}
		}       
	}

	public void RestartMatch()
	{
		// Only the master client can broadcast a restart.
		if (PhotonNetwork.isMasterClient)
		{
			GetComponent<PhotonView>().RPC("RestartMatch", PhotonTargets.All);
		}

	}
		

	public int GetNumContra()
	{
		return LidPlayersContra.Count;
	}

	public int GetNumTerror()
	{
		return LidPlayersTerror.Count;
	}

	/// <summary>
	/// Runs on every client; the master client also tells all clients to remove the entry.
	/// </summary>
	public void DeleteLeedBoardEntry(string IDPlayer)
	{
		Debug.Log("Delete entry " + IDPlayer);
        
		// The options window entry is deleted by name, while the leaderboard row is matched by
		// IDPlayer.
		for (int i = 0; i <= LidPlayersContra.Count - 1; i++)
		{
			if (LidPlayersContra[i].IDPlayer == IDPlayer)
			{
				OptionsGame.Instance.DeleteEntry (LidPlayersContra [i].NamePlayer);
				LidPlayersContra.RemoveAt (i);
			}
		}

		for (int i = 0; i <= LidPlayersTerror.Count - 1; i++)
		{
			if (LidPlayersTerror[i].IDPlayer == IDPlayer)
			{
				OptionsGame.Instance.DeleteEntry (LidPlayersTerror [i].NamePlayer);
				LidPlayersTerror.RemoveAt (i);
			}
		}     

		CalculateScoreAndSortLidBoard();

		if (PhotonNetwork.isMasterClient)
		{
			GetComponent<PhotonView> ().RPC ("DeleteLeedBoardEntryOnClient", PhotonTargets.All, IDPlayer);
		}

	}

	/// <summary>
	/// Adds a zeroed, alive entry unless the IDPlayer is already in either list.
	/// </summary>
	public void AddLeadBoardEmptyEntry(string IDPlayer, string IDCommand, string Player, bool AdminRights, PhotonPlayer player)
	{
		for (int i = 0; i <= LidPlayersContra.Count - 1; i++)
		{
			if (LidPlayersContra[i].IDPlayer == IDPlayer)
			{
				return;
			}
		}

		for (int i = 0; i <= LidPlayersTerror.Count - 1; i++)
		{
			if (LidPlayersTerror[i].IDPlayer == IDPlayer)
			{
				return;
			}
		}

		// A team name other than "Terror" or "Contra" adds nothing, but the board is still
		// rescored and redrawn.
		if (IDCommand == "Terror")
		{
			Debug.Log("===============================Add new entry Terror " + IDPlayer);
			LidPlayersTerror.Add(new LeedPlayers(player, IDPlayer, IDCommand, Player, 0, 0, 0, AdminRights));
			LidPlayersTerror [LidPlayersTerror.Count - 1].isDead = false;
		}

		if (IDCommand == "Contra")
		{
			Debug.Log("==============================Add new entry Contra " + IDPlayer);
			LidPlayersContra.Add(new LeedPlayers(player, IDPlayer, IDCommand, Player, 0, 0, 0, AdminRights));
			LidPlayersContra [LidPlayersContra.Count - 1].isDead = false;
		}
        
		CalculateScoreAndSortLidBoard();
	}

	/// <summary>
	/// Moves an entry to the other team's list, building a new LeedPlayers from the old one; a
	/// player already on IDCommand's team is not found in the other list and is not moved.
	/// </summary>
	public void ChangeCommandOfPlayer(string IDPlayer, string IDCommand, bool AdminRights)
	{
		Debug.Log ("Change comand of player");
		if (IDCommand == "Terror")
		{
			for (int i = 0; i <= LidPlayersContra.Count - 1; i++)
			{
				if (LidPlayersContra[i].IDPlayer == IDPlayer)
				{
					LidPlayersTerror.Add(new LeedPlayers(LidPlayersContra[i].PhotonID, LidPlayersContra[i].IDPlayer, IDCommand, LidPlayersContra[i].NamePlayer, LidPlayersContra[i].ScoreNum,
	                    LidPlayersContra[i].NumDeath, LidPlayersContra[i].ScoreNum, AdminRights));
					LidPlayersContra.RemoveAt(i);

				}
			}
		}
		else if (IDCommand == "Contra")
		{
			for (int i = 0; i <= LidPlayersTerror.Count - 1; i++)
			{
				if (LidPlayersTerror[i].IDPlayer == IDPlayer)
				{
					LidPlayersContra.Add(new LeedPlayers(LidPlayersTerror[i].PhotonID, LidPlayersTerror[i].IDPlayer, IDCommand, LidPlayersTerror[i].NamePlayer, LidPlayersTerror[i].ScoreNum,
						LidPlayersTerror[i].NumDeath, LidPlayersTerror[i].ScoreNum, AdminRights));
					LidPlayersTerror.RemoveAt(i);

				}
			}
		}
        
		CalculateScoreAndSortLidBoard();

		// The master client repeats the move on every client.
		if (PhotonNetwork.isMasterClient)
		{
			GetComponent<PhotonView> ().RPC ("ChangeCommandOfPlayerOnClient", PhotonTargets.All, IDPlayer, IDCommand, AdminRights);
		}
	}

	public void RenewLeadBoardInfo(PhotonPlayer player, string IDPlayerKilled, string IDCommandKilled, string KilledPlayer, string IDPlayerKiller, string IDCommandKiller, string Killer, bool AdminRights)
	{
		Debug.Log ("Renew LeedboardInfo");
		// The victim is updated before the killer, then the board is rescored once for both.
		AddOrModifyKilled(player, IDPlayerKilled, IDCommandKilled, KilledPlayer, AdminRights);
		AddOrModifyKiller(player, IDPlayerKiller, IDCommandKiller, Killer, AdminRights);
		CalculateScoreAndSortLidBoard();
	}

	/// <summary>
	/// Adds a kill to an existing entry, or appends a new entry for an unknown killer built with 0,
	/// 0, 1 as its three counts.
	/// </summary>
	public void AddOrModifyKiller (PhotonPlayer player, string IDPlayer, string IDCommand, string Killer, bool AdminRights)
	{
		if (IDCommand == "Terror") 
		{
			for (int i = 0; i <= LidPlayersTerror.Count - 1; i++) 
			{
				if (LidPlayersTerror [i].IDPlayer == IDPlayer) 
				{
					LidPlayersTerror [i].NumKilled++;
					return;
				}
			}         

			LidPlayersTerror.Add (new LeedPlayers(player, IDPlayer, IDCommand, Killer, 0, 0, 1, AdminRights));
		}

		if (IDCommand == "Contra") 
		{
			for (int i = 0; i <= LidPlayersContra.Count - 1; i++)
			{
				if (LidPlayersContra[i].IDPlayer == IDPlayer)
				{
					LidPlayersContra[i].NumKilled++;
					return;
				}
			}                       

			LidPlayersContra.Add (new LeedPlayers(player, IDPlayer, IDCommand, Killer, 0, 0, 1, AdminRights));
		}
	}

	/// <summary>
	/// Adds a death and marks the entry dead, or appends a new dead entry built with 0, 1, 0 as its
	/// counts.
	/// </summary>
	public void AddOrModifyKilled(PhotonPlayer player, string IDPlayer, string IDCommand, string KilledPayer, bool AdminRights)
	{
		if (IDCommand == "Terror")
		{
			for (int i = 0; i <= LidPlayersTerror.Count - 1; i++)
			{
				if (LidPlayersTerror[i].IDPlayer == IDPlayer)
				{
					LidPlayersTerror[i].NumDeath++;
					LidPlayersTerror[i].isDead = true;
					return;
				}
			}           

			LidPlayersTerror.Add(new LeedPlayers(player, IDPlayer, IDCommand, KilledPayer, 0, 1, 0, AdminRights));
			LidPlayersTerror [LidPlayersTerror.Count - 1].isDead = true;
		}

		if (IDCommand == "Contra")
		{
			for (int i = 0; i <= LidPlayersContra.Count - 1; i++)
			{
				if (LidPlayersContra[i].IDPlayer == IDPlayer)
				{
					LidPlayersContra[i].NumDeath++;
					LidPlayersContra[i].isDead = true;
					return;
				}
			}          

			LidPlayersContra.Add(new LeedPlayers (player, IDPlayer, IDCommand, KilledPayer, 0, 1, 0, AdminRights));
			LidPlayersContra [LidPlayersContra.Count - 1].isDead = true;
		}
	}

	/// <summary>
	/// Marks the player dead without touching any count; the master client also sends the same
	/// change to every client.
	/// </summary>
	public void DeadSuicidedPlayer(PhotonPlayer player, string IDPlayer, string IDCommand, string KilledPayer, bool AdminRights)
	{
		
		if (PhotonNetwork.isMasterClient)
		{
			GetComponent<PhotonView> ().RPC ("DeadSuicidedPlayerOnClient", PhotonTargets.All, player, IDPlayer, IDCommand, KilledPayer, AdminRights);
		}

		if (IDCommand == "Terror")
		{
			for (int i = 0; i <= LidPlayersTerror.Count - 1; i++)
			{
				if (LidPlayersTerror[i].IDPlayer == IDPlayer)
				{     
					LidPlayersTerror[i].isDead = true;
					return;
				}
			}   

			LidPlayersTerror.Add(new LeedPlayers(player, IDPlayer, IDCommand, KilledPayer, 0, 0, 0, AdminRights));
			LidPlayersTerror [LidPlayersTerror.Count - 1].isDead = true;
		}

		if (IDCommand == "Contra")
		{
			for (int i = 0; i <= LidPlayersContra.Count - 1; i++)
			{
				if (LidPlayersContra[i].IDPlayer == IDPlayer)
				{
					LidPlayersContra[i].isDead = true;
					return;
				}
			}           

			LidPlayersContra.Add(new LeedPlayers(player, IDPlayer, IDCommand, KilledPayer, 0, 0, 0, AdminRights));
			LidPlayersContra [LidPlayersContra.Count - 1].isDead = true;
		}
	}

	/// <summary>
	/// Matches by display name, so every entry with that name, in either list, gets the new rights.
	/// </summary>
	public void ChangeAdminRights(string NamePlayer, bool AdminRights)
	{

		for (int i = 0, CountPlayers = LidPlayersContra.Count - 1; i <= CountPlayers; i++)
		{
			if (LidPlayersContra[i].NamePlayer == NamePlayer)
			{
				LidPlayersContra[i].AllowEdit = AdminRights;
			}

		}

		for (int i = 0, CountPlayers = LidPlayersTerror.Count - 1; i <= CountPlayers; i++)
		{
			if (LidPlayersTerror[i].NamePlayer == NamePlayer)
			{
				LidPlayersTerror[i].AllowEdit = AdminRights;
			}

		}

		// Both lists are re-sorted with LeedPlayers' own comparison before the options UI is
		// rebuilt.
		LidPlayersContra.Sort();
		LidPlayersTerror.Sort();

		OptionsGame.Instance.ShapeOptionsLidboard();

	}

	/// <summary>
	/// Clears every dead flag so the live-player counts used for round wins start over; the master
	/// client repeats this on all clients.
	/// </summary>
	public void UndeadAllPalyers()
	{
		for (int i = 0, CountPlayers = LidPlayersContra.Count - 1; i <= CountPlayers; i++)
		{
			LidPlayersContra[i].isDead = false;

		}

		for (int i = 0, CountPlayers = LidPlayersTerror.Count - 1; i <= CountPlayers; i++)
		{
			LidPlayersTerror[i].isDead = false;

		}

		if (PhotonNetwork.isMasterClient)
		{
			GetComponent<PhotonView> ().RPC ("UndeadAllPalyersOnClient", PhotonTargets.All);
		}

	}

	/// <summary>
	/// Counts entries whose isDead is false; an empty list returns 0.
	/// </summary>
	public int CheckNumLiveContras ()
	{
		int NumLiveContras = 0;
		for (int i = 0, CountPlayers = LidPlayersContra.Count - 1; i <= CountPlayers; i++)
		{
			if (LidPlayersContra[i].isDead == false)
			{
				NumLiveContras++;

			}
		}

		return NumLiveContras;
	}

	public int CheckNumLiveTerrors ()
	{
		int NumLiveTerror = 0;
		for (int i = 0, CountPlayers = LidPlayersTerror.Count - 1; i <= CountPlayers; i++)
		{
			if (LidPlayersTerror[i].isDead == false)
			{
				NumLiveTerror++;

			}
		}

		return NumLiveTerror;
	}

	/// <summary>
	/// Score is set to the kill count alone, so deaths do not lower it.
	/// </summary>
	public void CalculateScoreAndSortLidBoard()
	{
		for (int i = 0, CountPlayers = LidPlayersContra.Count - 1; i <= CountPlayers; i++)
		{
			LidPlayersContra[i].ScoreNum = LidPlayersContra[i].NumKilled;
		}

		for (int i = 0, CountPlayers = LidPlayersTerror.Count - 1; i <= CountPlayers; i++)
		{
			LidPlayersTerror[i].ScoreNum = LidPlayersTerror[i].NumKilled;
		}

		LidPlayersContra.Sort();
		LidPlayersTerror.Sort();

		// Every leaderboard change ends here, so the options window always shows the sorted lists.
		OptionsGame.Instance.ShapeOptionsLidboard();
	}

	public void SendOptionsWindowLidboardAllPlayers()
	{
		// Terror entries are sent first, then Contra, and the ShapeOptionsLidboard call goes out
		// last, after all entries.
		foreach (LeedPlayers entry in LidPlayersTerror)
		{
			GetComponent<PhotonView> ().RPC ("OptionsLidboardEntry", PhotonTargets.All, entry.PhotonID, entry.NamePlayer, entry.IDPlayer, entry.ID, entry.ScoreNum, entry.NumDeath, entry.isDead, entry.AllowEdit);
		}

		foreach (LeedPlayers entry in LidPlayersContra)
		{
			GetComponent<PhotonView> ().RPC ("OptionsLidboardEntry", PhotonTargets.All, entry.PhotonID, entry.NamePlayer, entry.IDPlayer, entry.ID, entry.ScoreNum, entry.NumDeath, entry.isDead, entry.AllowEdit);
		}

		GetComponent<PhotonView> ().RPC ("ShapeOptionsLidboard", PhotonTargets.All);
	}

	/// <summary>
	/// Same sequence as the broadcast version, but aimed at one player; AskAbilityNewPlayer uses it
	/// for newcomers.
	/// </summary>
	public void SendOptionsWindowLidboardToPlayer(PhotonPlayer player)
	{
		foreach (LeedPlayers entry in LidPlayersTerror)
		{
			GetComponent<PhotonView> ().RPC ("OptionsLidboardEntry", player, entry.PhotonID, entry.NamePlayer, entry.IDPlayer, entry.ID, entry.ScoreNum, entry.NumDeath, entry.isDead, entry.AllowEdit);
		}

		foreach (LeedPlayers entry in LidPlayersContra)
		{
			GetComponent<PhotonView> ().RPC ("OptionsLidboardEntry", player, entry.PhotonID, entry.NamePlayer, entry.IDPlayer, entry.ID, entry.ScoreNum, entry.NumDeath, entry.isDead, entry.AllowEdit);
		}

		GetComponent<PhotonView> ().RPC ("ShapeOptionsLidboard", player);
	}

	public void SendLidboardToAllPlayers()
	{
		// Each list is sent as one BinaryFormatter blob, so receivers need the same LeedPlayers
		// type to read it.
		byte[] LidContra = SerializeLidPlayers (LidPlayersContra);
		byte[] LidTerror = SerializeLidPlayers (LidPlayersTerror);

		GetComponent<PhotonView>().RPC("AllLidboard", PhotonTargets.All, LidContra, LidTerror);
		GetComponent<PhotonView>().RPC("ShapeLidboard", PhotonTargets.All);
	}

	public byte[] SerializeLidPlayers(List<LeedPlayers> MyPlayers)
	{
		BinaryFormatter bf = new BinaryFormatter();
		MemoryStream fs = new MemoryStream ();
		// BinaryFormatter requires LeedPlayers to be serializable; the byte array holds the whole
		// list.
		bf.Serialize(fs, MyPlayers);
		return fs.ToArray ();
	}

	public List<LeedPlayers> DeserializeLidPalyers(byte[] bytes)
	{
		BinaryFormatter bf = new BinaryFormatter();
		MemoryStream fs = new MemoryStream(bytes);

		// The cast throws if the bytes hold anything other than a List<LeedPlayers>.
		return (List<LeedPlayers>)bf.Deserialize (fs);
	}	

	public void CreateAllPlayersLeedBoardForDM()
	{
		// Rebuilt from scratch on each call: Contra entries, then Terror entries, then one sort
		// across both.
		AllLidPlayersDM.Clear ();
		for (int i = 0, CountPlayers = LidPlayersContra.Count - 1; i <= CountPlayers; i++)
		{
			PhotonServer.Instance.AllLidPlayersDM.Add (LidPlayersContra[i]);
		}

		for (int i = 0, CountPlayers = LidPlayersTerror.Count - 1; i <= CountPlayers; i++)
		{
			AllLidPlayersDM.Add (LidPlayersTerror [i]);
		}
    
		AllLidPlayersDM.Sort ();
	}

	/// <summary>
	/// Checks the DM list, then Terror, then Contra; the first match decides, and an unknown ID
	/// returns false.
	/// </summary>
	public bool FindAdminRightsPlayer(string IDPlayer)
	{
		if (AllLidPlayersDM.Count > 0)
		{
			for (int i = 0; i <= AllLidPlayersDM.Count - 1; i++)
			{
				if (AllLidPlayersDM [i].IDPlayer == IDPlayer)
				{
					return AllLidPlayersDM [i].AllowEdit;                                      
				}
			}
		} 

		if (LidPlayersTerror.Count > 0) 
		{
			for (int i = 0; i <= LidPlayersTerror.Count - 1; i++)
			{
				if (LidPlayersTerror [i].IDPlayer == IDPlayer)
				{
					return LidPlayersTerror [i].AllowEdit;                                      
				}
			}
		}

		if (LidPlayersContra.Count > 0) 
		{
			for (int i = 0; i <= LidPlayersContra.Count - 1; i++)
			{
				if (LidPlayersContra [i].IDPlayer == IDPlayer)
				{
					return LidPlayersContra [i].AllowEdit;                                      
				}
			}
		}
		return false;
	}	
}
