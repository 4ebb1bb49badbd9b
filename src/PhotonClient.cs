/*
 * Client side of the match's Photon messaging, reached through the static Instance. Outgoing
 * methods send requests to the master client through this object's PhotonView. The [PunRPC]
 * methods receive updates and push them into scene singletons: SpawnDirector for remote avatars,
 * PhotonServer for leaderboard lists, ChooseComand for the team lobby, Timer, TeamRespawn and
 * TeamWin for round state, and ChunkManager for voxel blocks. Many handlers act only on non-master
 * clients, and most avatar handlers skip the sender's own ID so the local player is not also built
 * as a remote prefab. Player IDs travel as decimal strings made with "" + ID.
 */
using UnityEngine;

public class PhotonClient : MonoBehaviour
{
    public static PhotonClient Instance { get; private set; }
    int CheckSpawnsClient = 0;

    void Awake()
    {
        // Set in Awake rather than Start so other components can reach Instance from their own
        // Start.
        Instance = this;
    }

    void Start()
    {
    }

    [PunRPC]
    public void SendBan(PhotonMessageInfo info)
    {
        // Only the master client may ban.
        if (!info.sender.isMasterClient)
            return;
        // ErrorMessage is set before CriticalQuitGame runs, so the value is already in place when
        // that quit path starts.
        GameInfo.ErrorMessage = "You banned";
        GameInfo.Instance.CriticalQuitGame();
    }

    public void LobbyLivePacket()
    {
        GetComponent<PhotonView>().RPC("IsLobbyLive", PhotonTargets.MasterClient, PhotonNetwork.player);
    }

    public void AskTime()
    {
        GetComponent<PhotonView>().RPC("AskServerTime", PhotonTargets.MasterClient, PhotonNetwork.player, GameInfo.PlayerName, GameInfo.PlayerID);
        Debug.Log("Ask time from client");
    }

    public void AddPlayerToLeedboard()
    {
        // The master client reports admin rights as true for itself without a lookup, while every
        // other client asks PhotonServer.FindAdminRightsPlayer using its own ID string. The RPC
        // targets All, so the sender's own handler runs too.
        if (PhotonNetwork.isMasterClient)
        {
            GetComponent<PhotonView>().RPC("AddPlayerLeedboard", PhotonTargets.All, PhotonNetwork.player, "" + PhotonNetwork.player.ID, GameInfo.PlayerName, GameInfo.PlayerID, true);
        }
        else
        {
            GetComponent<PhotonView>().RPC("AddPlayerLeedboard", PhotonTargets.All, PhotonNetwork.player, "" + PhotonNetwork.player.ID, GameInfo.PlayerName, GameInfo.PlayerID, PhotonServer.Instance.FindAdminRightsPlayer("" + PhotonNetwork.player.ID));
        }
    }

    public void AskTeamCount()
    {
        GetComponent<PhotonView>().RPC("AskTeamCount", PhotonTargets.MasterClient, PhotonNetwork.player);
    }

    [PunRPC]
    public void LobbyIsLive()
    {
        if (ChooseComand.Instance)
        {
            // Clearing LobbyIsDead is the only effect on the lobby; with no ChooseComand present
            // only the log line runs.
            ChooseComand.Instance.LobbyIsDead = false;
        }
        Debug.Log("Lobby Live Packet RECIVED " + Time.time);
    }

    [PunRPC]
    public void SendChatMessageToAll(string PlayerName, string CommandID, string Message)
    {
        Chat.Instance.PrintChatMessage(PlayerName, CommandID, Message);
    }

    [PunRPC]
    public void SetTime(int Minutes, int Seconds)
    {
        // Only non-master clients take the received time, so the master's own timer is not
        // overwritten. StartTimer is set after Minutes and Seconds so the timer starts from the
        // new values.
        if ((Timer.Instance) && (!PhotonNetwork.isMasterClient))
        {
            Timer.Instance.Minutes = Minutes;
            Timer.Instance.Seconds = Seconds;
            Timer.Instance.StartTimer = true;
        }
    }

    [PunRPC]
    public void SetTeamCount(int Contra, int Terror, int WinContra, int WinTerror)
    {
        // The guard checks only TeamRespawn, but TeamWin.Instance is also written, so both must
        // exist together. RenewData runs last, after all four counts are stored.
        if ((TeamRespawn.Instance) && (!PhotonNetwork.isMasterClient))
        {
            TeamWin.Instance.WinContra = WinContra;
            TeamWin.Instance.WinTerror = WinTerror;
            TeamRespawn.Instance.RespawnContra = Contra;
            TeamRespawn.Instance.RespawnTerror = Terror;
            TeamRespawn.Instance.RenewData();
        }
    }

    public void DecrementTeamCount(string Command)
    {
        // SendDamage passes the dying player's team ID as Command; the request goes to the master
        // client only.
        GetComponent<PhotonView>().RPC("DecrementTeamCountToServer", PhotonTargets.MasterClient, PhotonNetwork.player, Command);
    }

    public void CheckSpawnPlayer()
    {
        // A client that has no local PlayerControl at this point leaves the game through QuitGame.
        if (!PlayerControl.Instance)
        {
            GameInfo.Instance.QuitGame();
        }
    }

    public void AskCreateNewPlayer()
    {
        // The master client never sends this request; it goes only to the master.
        if (!PhotonNetwork.isMasterClient)
        {
            GetComponent<PhotonView>().RPC("AskAbilityNewPlayer", PhotonTargets.MasterClient, PhotonNetwork.player);
        }
    }

    public void AskRebornPlayer(string PlayerCommandID)
    {
        if (!PhotonNetwork.isMasterClient)
        {
            // Sends the requested team together with this client's own admin-rights lookup, keyed
            // by its ID string.
            GetComponent<PhotonView>().RPC("AskRebornPlayer", PhotonTargets.MasterClient, PhotonNetwork.player, PlayerCommandID, PhotonServer.Instance.FindAdminRightsPlayer("" + PhotonNetwork.player.ID));
        }
    }

    [PunRPC]
    public void TeamWinMatch(string WinTeamID, int WinContra, int WinTerror)
    {
        // Round results are applied only when no ChooseComand exists. The winning team is shown,
        // UndeadAllPalyers runs, and DontRespawnPlayer is cleared so respawning is allowed again.
        if (!ChooseComand.Instance)
        {
            TeamWin.Instance.WinTeam(WinTeamID, WinContra, WinTerror);
            PhotonServer.Instance.UndeadAllPalyers();
            SpawnDirector.Instance.DontRespawnPlayer = false;
        }
    }

    [PunRPC]
    public void SpawnNewPlayer(string PlayerID, string PlayMode, string MapForSpawnPoints)
    {
        if (!PhotonNetwork.isMasterClient)
        {
            // Mode and map are stored before SelectOnlyNeedSpawns, so spawn points are picked for
            // the received mode and map rather than the previous ones.
            GameInfo.GameMode = PlayMode;
            GameInfo.GameMap = MapForSpawnPoints;
            SpawnDirector.Instance.SelectOnlyNeedSpawns();
            SpawnDirector.Instance.SpawnPlayer();
        }
    }

    [PunRPC]
    public void ReSpawnPlayer(string TeamID)
    {
        if (!PhotonNetwork.isMasterClient)
        {
            // An empty TeamID keeps the current team. If the ID differs from the current team, a
            // notice is shown before the new ID is stored: Russian for RU, Ukrainian for UA and
            // English for any other language. The player is spawned in every non-master case.
            if (TeamID != string.Empty)
            {
                if (GameInfo.PlayerID != TeamID)
                {
                    if (GameInfo.Lang == "RU")
                    {
                        GameUI.Instance.ShowServiceInfo(MenuLang.ChangeComandRU);
                    }
                    else if (GameInfo.Lang == "UA")
                    {
                        GameUI.Instance.ShowServiceInfo(MenuLang.ChangeComandUA);
                    }
                    else
                    {
                        GameUI.Instance.ShowServiceInfo("AUTOBALANCE: Team changed!");
                    }
                }
                GameInfo.PlayerID = TeamID;
            }
            SpawnDirector.Instance.SpawnPlayer();
        }
    }

    [PunRPC]
    public void CreateInstancePlayer(PhotonPlayer player, string PlayerName, string PlayerID, string PlayerAnim, int Level, float x, float y, float z, float rx, float ry, float rz, float rw, bool Zombie, bool ZombiePapa, int Skin)
    {
        // The rotation arrives as four quaternion components and is rebuilt in the order rx, ry,
        // rz, rw. Skin is cast from int to PlayerSkin.
        if (player.ID != PhotonNetwork.player.ID)
        {
            SpawnDirector.Instance.InstantiateRemotePlayerPrefab("" + player.ID, PlayerName, PlayerID, PlayerAnim, Level, new Vector3(x, y, z), new Quaternion(rx, ry, rz, rw), Zombie, ZombiePapa, (PlayerSkin)Skin);
        }
    }

    [PunRPC]
    public void MoveInstancePlayer(PhotonPlayer player, string PlayerName, string PlayerID, string PlayerAnim, int Level, float x, float y, float z, bool Zombie, bool ZombiePapa, int Skin)
    {
        if (player.ID != PhotonNetwork.player.ID)
        {
            SpawnDirector.Instance.MoveRemotePlayerPrefab("" + player.ID, PlayerName, PlayerID, PlayerAnim, Level, new Vector3(x, y, z), Zombie, ZombiePapa, (PlayerSkin)Skin);
        }
    }

    [PunRPC]
    public void RotateInstancePlayer(PhotonPlayer player, string PlayerName, string PlayerID, string PlayerAnim, float rx, float ry, float rz, float rw)
    {
        if (player.ID != PhotonNetwork.player.ID)
        {
            SpawnDirector.Instance.RotateRemotePlayerPrefab("" + player.ID, PlayerName, PlayerID, PlayerAnim, new Quaternion(rx, ry, rz, rw));
        }
    }

    [PunRPC]
    public void RotateCameraPlayer(PhotonPlayer player, string PlayerName, string PlayerID, string PlayerAnim, float rotationAngle)
    {
        if (player.ID != PhotonNetwork.player.ID)
        {
            SpawnDirector.Instance.RotateCameraPlayer("" + player.ID, PlayerName, PlayerID, PlayerAnim, rotationAngle);
        }
    }

    [PunRPC]
    public void DeleteInstancePlayer(PhotonPlayer player)
    {
        // This handler does not skip the local ID; it only checks for null, so a message naming
        // the local player also reaches DeleteRemotePlayerPrefab.
        if (player != null)
        {
            SpawnDirector.Instance.DeleteRemotePlayerPrefab("" + player.ID);
        }
    }

    [PunRPC]
    public void SendAnimationPlayer(PhotonPlayer player, string Animation)
    {
        if (player.ID != PhotonNetwork.player.ID)
        {
            SpawnDirector.Instance.AnimateRemotePlayerPrefab("" + player.ID, Animation);
        }
    }

    [PunRPC]
    public void HideRemotePlayer(PhotonPlayer player)
    {
        if (player.ID != PhotonNetwork.player.ID)
        {
            SpawnDirector.Instance.HideRemotePlayer("" + player.ID);
        }
    }

    [PunRPC]
    public void ShowRemotePlayer(PhotonPlayer player)
    {
        if (player.ID != PhotonNetwork.player.ID)
        {
            SpawnDirector.Instance.ShowRemotePlayer("" + player.ID);
        }
    }

    [PunRPC]
    public void SendCoordinatesGrenade(PhotonPlayer player, Vector3 PositionOfGrenade, Quaternion RotationOfGrenade, Vector3 Impulse, string EnemyName)
    {
        // The three projectile handlers replay the throw on every other client with the sender's
        // position, rotation and impulse, keyed by the sender's ID string; EnemyName is not passed
        // on.
        if (player.ID != PhotonNetwork.player.ID)
        {
            SpawnDirector.Instance.ThrowGrenade(player.ID.ToString(), PositionOfGrenade, RotationOfGrenade, Impulse);
        }
    }

    [PunRPC]
    public void SendCoordinatesGob(PhotonPlayer player, Vector3 PositionOfGrenade, Quaternion RotationOfGrenade, Vector3 Impulse, string EnemyName)
    {
        if (player.ID != PhotonNetwork.player.ID)
        {
            SpawnDirector.Instance.Gob(player.ID.ToString(), PositionOfGrenade, RotationOfGrenade, Impulse);
        }
    }

    [PunRPC]
    public void SendCoordinatesRocket(PhotonPlayer player, Vector3 PositionOfGrenade, Quaternion RotationOfGrenade, Vector3 Impulse, string EnemyName)
    {
        if (player.ID != PhotonNetwork.player.ID)
        {
            SpawnDirector.Instance.LaunchRocket(player.ID.ToString(), PositionOfGrenade, RotationOfGrenade, Impulse);
        }
    }

    public void SendDeathToServer(PhotonPlayer player, string NameKilledPlayer, string NetIDKilled, string TeamIDKilled, float Damage, string Weapoon, string Killer, string TeamIDKiller, string NetIDKiller, int KillerXP, bool Headshoot, bool AdminRights)
    {
        // SendKill targets All, so this client also receives its own kill report.
        GetComponent<PhotonView>().RPC("SendKill", PhotonTargets.All, player, NameKilledPlayer, NetIDKilled, TeamIDKilled, Damage, Weapoon, Killer, TeamIDKiller, NetIDKiller, KillerXP, Headshoot, AdminRights);
    }

    [PunRPC]
    public void SendDamage(string NetIDEnemyToDamage, float Damage, string KillerName, string KillerNetworkID, string KillerTeamID, string Weapoon, int KillerXP, bool Headshoot)
    {
        // Damage is applied only when this client is the target, a local PlayerControl exists and
        // Life is still above zero. A player already at zero or below is therefore not reported
        // dead again. For example, Life 30 and Damage 45 leave Life at -15, which takes the death
        // branch.
        if ((NetIDEnemyToDamage == "" + PhotonNetwork.player.ID) && (PlayerControl.Instance) && (PlayerControl.Instance.Life > 0))
        {
            PlayerControl.Instance.Life -= Damage;
            if (PlayerControl.Instance.Life <= 0)
            {
                // In any mode other than DM and Builder, the team counter is decremented before
                // the kill is broadcast.
                if ((GameInfo.GameMode != "DM") && (GameInfo.GameMode != "Builder"))
                {
                    Instance.DecrementTeamCount(GameInfo.PlayerID);
                }
                Instance.SendDeathToServer(PhotonNetwork.player, GameInfo.PlayerName, "" + PhotonNetwork.player.ID, GameInfo.PlayerID, Damage, Weapoon, KillerName, KillerTeamID, KillerNetworkID, KillerXP, Headshoot, PhotonServer.Instance.FindAdminRightsPlayer("" + PhotonNetwork.player.ID));
            }
            else
            {
                // A hit the player survives plays the knife sound for weapon "Knife" and the
                // body-hit sound for any other weapon.
                if (Weapoon == "Knife")
                {
                    PlayerAudio.Instance.HitPlayerKnife();
                }
                else
                {
                    PlayerAudio.Instance.BodyShoot();
                }
            }
        }
        else
        {
            // Every message not aimed at a living local player takes this path, including hits on
            // this client while its Life is already zero or while it has no PlayerControl.
            SpawnDirector.Instance.GetDamageAvatar(NetIDEnemyToDamage, Damage, Weapoon);
        }
    }

    [PunRPC]
    public void ChangeTeam(string ID)
    {
        GameInfo.PlayerID = ID;
    }

    [PunRPC]
    public void DestroyBlock(int x, int y, int z, int chunkx, int chunky, int chunkz, int data)
    {
        // The chunk coordinates locate the chunk, and x, y, z index the voxel inside it. If the
        // chunk is not loaded, the edit is dropped. Writing 0 to the voxel removes the block.
        GameObject chunk = ChunkManager.GetChunk(chunkx, chunky, chunkz);
        if (chunk != null)
        {
            Index nIdx = new Index(x, y, z);
            VoxelInfo newInfo = new VoxelInfo(nIdx, chunk.GetComponent<Chunk>());
            newInfo.chunk.SetVoxel(newInfo.index, 0, true);
        }
    }

    [PunRPC]
    public void PlaceBlock(int x, int y, int z, int chunkx, int chunky, int chunkz, int data)
    {
        GameObject chunk = ChunkManager.GetChunk(chunkx, chunky, chunkz);
        if (chunk != null)
        {
            Index nIdx = new Index(x, y, z);
            VoxelInfo newInfo = new VoxelInfo(nIdx, chunk.GetComponent<Chunk>());
            // data is cast to ushort, so values outside 0 to 65535 wrap around.
            newInfo.chunk.SetVoxel(newInfo.index, (ushort)data, true);
        }
    }

    [PunRPC]
    public void ReceiveVoxelData(int chunkx, int chunky, int chunkz, byte[] data)
    {
        GameObject chunk = ChunkManager.GetChunk(chunkx, chunky, chunkz);
        // A missing chunk is not retried, and DataReceivedCount is not incremented for it.
        if (chunk == null)
        {
            Debug.Log("Chunk not spawn");
            return;
        }
        Chunk c = chunk.GetComponent<Chunk>();

        // GetString reads the bytes back as a UTF-16 string before decompression.
        // DataReceivedCount and VoxelsDone change only after the data is in the chunk.
        ChunkDataFiles.DecompressData(c, GetString(data));
        ChunkManager.DataReceivedCount++;
        c.VoxelsDone = true;
    }

    [PunRPC]
    public void LobbyNameCommand(string NetID, string PlayerName, string TeamID, bool StartRound)
    {
        // Lobby entries are added only on non-master clients, and each entry also overwrites the
        // round-start flag.
        if ((!PhotonNetwork.isMasterClient) && (ChooseComand.Instance))
        {
            ChooseComand.Instance.AddPlayer(NetID, PlayerName, TeamID);
            ChooseComand.Instance.IsStartRound = StartRound;
        }
    }

    [PunRPC]
    public void NewPlayerConnect(PhotonPlayer player)
    {
        if (ChooseComand.Instance)
        {
            ChooseComand.Instance.PlayerConnected(player.ID.ToString());
        }
    }

    [PunRPC]
    public void RestartMatch()
    {
        if ((ChooseComand.Instance))
        {
            // IsStartRound is cleared before StartRound is called.
            ChooseComand.Instance.IsStartRound = false;
            ChooseComand.Instance.StartRound();
        }
    }

    [PunRPC]
    public void LobbyNameDelete(string NetID)
    {
        if ((ChooseComand.Instance))
        {
            ChooseComand.Instance.DeletePlayer(NetID);
        }
    }

    public void ChooseComandInGame(string PlayerName, string IDComand)
    {
        GetComponent<PhotonView>().RPC("PlayerChooseComand", PhotonTargets.MasterClient, PhotonNetwork.player, PlayerName, IDComand);
    }

    public void AskAllPlayersInGame()
    {
        GetComponent<PhotonView>().RPC("AskAllPlayersForChooseComand", PhotonTargets.MasterClient, PhotonNetwork.player);
    }

    [PunRPC]
    public void OptionsLidboardClear()
    {
        if (!PhotonNetwork.isMasterClient)
        {
            // Both team lists are emptied only on non-master clients.
            PhotonServer.Instance.LidPlayersTerror.Clear();
            PhotonServer.Instance.LidPlayersContra.Clear();
        }
    }

    [PunRPC]
    public void DeleteLeedBoardEntryOnClient(string IDPlayer)
    {
        if (!PhotonNetwork.isMasterClient)
        {
            PhotonServer.Instance.DeleteLeedBoardEntry(IDPlayer);
        }
    }

    [PunRPC]
    public void AddLeadBoardEmptyEntryOnClient(PhotonPlayer player, string IDPlayer, string IDCommand, string Player, bool AdminRights)
    {
        if (!PhotonNetwork.isMasterClient)
        {
            PhotonServer.Instance.AddLeadBoardEmptyEntry(IDPlayer, IDCommand, Player, AdminRights, player);
        }
    }

    [PunRPC]
    public void ChangeCommandOfPlayerOnClient(string IDPlayer, string IDCommand, bool AdminRights)
    {
        if (!PhotonNetwork.isMasterClient)
        {
            PhotonServer.Instance.ChangeCommandOfPlayer(IDPlayer, IDCommand, AdminRights);
        }
    }

    [PunRPC]
    public void RenewLeadBoardInfoOnClient(PhotonPlayer player, string IDPlayerKilled, string IDCommandKilled, string KilledPlayer, string IDPlayerKiller, string IDCommandKiller, string Killer, bool AdminRights)
    {
        if (!PhotonNetwork.isMasterClient)
        {
            PhotonServer.Instance.RenewLeadBoardInfo(player, IDPlayerKilled, IDCommandKilled, KilledPlayer, IDPlayerKiller, IDCommandKiller, Killer, AdminRights);
        }
    }

    [PunRPC]
    public void DeadSuicidedPlayerOnClient(PhotonPlayer player, string IDPlayer, string IDCommand, string KilledPayer, bool AdminRights)
    {
        if (!PhotonNetwork.isMasterClient)
        {
            PhotonServer.Instance.DeadSuicidedPlayer(player, IDPlayer, IDCommand, KilledPayer, AdminRights);
        }
    }

    [PunRPC]
    public void UndeadAllPalyersOnClient()
    {
        if (!PhotonNetwork.isMasterClient)
        {
            PhotonServer.Instance.UndeadAllPalyers();
        }
    }

    [PunRPC]
    public void OptionsLidboardEntry(PhotonPlayer player, string NamePlayer, string IDPlayer, string ID, int ScoreNum, int NumDeath, bool isDead, bool AllowEdit)
    {
        if (!PhotonNetwork.isMasterClient)
        {
            // An entry whose ID is "Terror" goes to the terror list, and any other ID goes to the
            // contra list. If IDPlayer is already in the target list, the call returns without
            // changes. isDead is set on the entry just appended, which is the last one in the
            // list.
            if (ID == "Terror")
            {
                for (int i = 0; i <= (PhotonServer.Instance.LidPlayersTerror.Count - 1); i++)
                {
                    if (PhotonServer.Instance.LidPlayersTerror[i].IDPlayer == IDPlayer)
                    {
                        return;
                    }
                }
                PhotonServer.Instance.LidPlayersTerror.Add(new LeedPlayers(player, IDPlayer, ID, NamePlayer, ScoreNum, NumDeath, ScoreNum, AllowEdit));
                PhotonServer.Instance.LidPlayersTerror[PhotonServer.Instance.LidPlayersTerror.Count-1].isDead = isDead;
            }
            else
            {
                for (int i = 0; i <= (PhotonServer.Instance.LidPlayersContra.Count - 1); i++)
                {
                    if (PhotonServer.Instance.LidPlayersContra[i].IDPlayer == IDPlayer)
                    {
                        return;
                    }
                }
                PhotonServer.Instance.LidPlayersContra.Add(new LeedPlayers(player, IDPlayer, ID, NamePlayer, ScoreNum, NumDeath, ScoreNum, AllowEdit));
                PhotonServer.Instance.LidPlayersContra[PhotonServer.Instance.LidPlayersContra.Count-1].isDead = isDead;
            }
        }
    }

    [PunRPC]
    public void OptionsLidboard(byte[] ContraPlayers, byte[] TerrorPlayers)
    {
        if (!PhotonNetwork.isMasterClient)
        {
            // Both lists are emptied and then replaced by new lists deserialized from the two byte
            // arrays.
            PhotonServer.Instance.LidPlayersContra.Clear();
            PhotonServer.Instance.LidPlayersTerror.Clear();

            PhotonServer.Instance.LidPlayersContra = PhotonServer.Instance.DeserializeLidPalyers(ContraPlayers);
            PhotonServer.Instance.LidPlayersTerror = PhotonServer.Instance.DeserializeLidPalyers(TerrorPlayers);
        }
    }

    [PunRPC]
    public void ShapeOptionsLidboard()
    {
        // Unlike the leaderboard handlers above, this runs on every client, the master included.
        OptionsGame.Instance.ShapeOptionsLidboard();
    }

    [PunRPC]
    public void LidboardEntry(string NamePlayer, int ScoreNum, int NumDeath)
    {
        GameObject EndGameLidboard = GameUI.Instance.EndGamePanelGO;
        // The end-game panel is activated only if it exists and is hidden; an already visible
        // panel is left as it is.
        if ((EndGameLidboard) && (!EndGameLidboard.activeSelf))
        {
            EndGameLidboard.SetActive(true);
        }
    }

    [PunRPC]
    public void AllLidboard(byte[] Contras, byte[] Terror)
    {
        GameObject EndGameLidboard = GameUI.Instance.EndGamePanelGO;
        if ((EndGameLidboard) && (!EndGameLidboard.activeSelf))
        {
            EndGameLidboard.SetActive(true);
        }
    }

    [PunRPC]
    public void ShapeLidboard()
    {
        // Requires the end-game panel to exist and to carry a LeedBoard component.
        GameUI.Instance.EndGamePanelGO.GetComponent<LeedBoard>().ShapeLidboard();
    }

    private static string GetString(byte[] bytes)
    {
        // Each pair of bytes becomes one char through a raw memory copy, so byte order follows the
        // machine. For example, 8 bytes give a 4-char string.
        char[] chars = new char[bytes.Length / sizeof(char)];
        System.Buffer.BlockCopy(bytes, 0, chars, 0, bytes.Length);
        return new string(chars);
    }
}
