/*
 * Plays multiplayer matches from this client's side. Each test signs in, picks a mode and
 * quick-plays into scene 1. Other players are added with PhotonCloud, and From delivers their RPCs
 * to the match's PhotonView. What this client sends back is read from PhotonCloud.SentRpcs through
 * Sent. The helpers build on one another: SignIn and QuickGame, then EnterMatch (the player makes
 * the room and is master) or JoinBob (the player joins Bob's room), then StartRound or
 * RoundInBobsRoom to get a running round. Tests then alternate incoming RPCs, presses and waits,
 * and assert on texts, panels and sent RPCs.
 */
using System.Linq;
using GameHost;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace GameTests
{
    /// <summary>
    /// Scene 1 reached as a player reaches it: the menu, the sign-in, then a quick game. The other players
    /// are played through the Photon stand-in: they join, and their RPCs arrive at the match's PhotonView.
    /// </summary>
    public class MatchTests : Play
    {
        /// <summary>
        /// Waits out the start-up, chooses English and accepts the name offered at first run; no
        /// name or password is typed.
        /// </summary>
        void SignIn()
        {
            Wait(13);
            Press("PLobby.ChooseLang", "EN");
            Press("LogIn.LoginToGame");
            Wait(5);
        }

        /// <summary>
        /// Region eu, then quick game. The room found or made is of the mode already in
        /// GameInfo.GameMode, which is why callers set it first.
        /// </summary>
        void QuickGame()
        {
            Press("PLobby.PlayButton");
            Press("PLobby.ChooseRegion", "eu");
            Press("PLobby.ChooseQuickGame");
            Wait(2);
        }

        /// <summary>A quick game of the mode with no room open: the player makes the room and is its master.</summary>
        void EnterMatch(string mode = "TDM")
        {
            SignIn();
            // Set after SignIn and right before the room is sought, so the quick game makes a room
            // of this mode.
            GameInfo.GameMode = mode;
            QuickGame();
        }

        /// <summary>A room Bob made and is the master of; returns Bob.</summary>
        static PhotonPlayer BobsRoom(string name, string mode) => Host.RemoteRoom(name, mode, "Oman", "", 10, "Bob").Players[0];

        /// <summary>A quick game into the room Bob made; returns Bob.</summary>
        PhotonPlayer JoinBob(string mode = "TDM")
        {
            SignIn();
            // Bob's room has to exist before QuickGame so that the quick game joins it instead of
            // making a new one. Bob is its first player and master.
            PhotonPlayer bob = BobsRoom("Bob 1", mode);
            GameInfo.GameMode = mode;
            QuickGame();
            return bob;
        }

        /// <summary>The master with Bob on the red side: the player takes the blue one and the round starts.</summary>
        PhotonPlayer StartRound(string mode = "TDM")
        {
            EnterMatch(mode);
            // Bob arrives after the room exists and picks Terror, the red side. The player's blue
            // pick then fills both sides, and Wait(20) covers the countdown and the spawn.
            PhotonPlayer bob = PhotonCloud.AddRemotePlayer("Bob");
            From(bob, "PlayerChooseComand", bob, "Bob", "Terror");
            Press("ChooseComand.ChooseBlueComand");
            Wait(20);
            return bob;
        }

        /// <summary>In Bob's room: Bob lists himself on the red side, the player takes the blue one, and when the
        /// countdown ends and the player asks to be spawned, Bob lets it in.</summary>
        PhotonPlayer RoundInBobsRoom(string mode = "TDM")
        {
            PhotonPlayer bob = JoinBob(mode);
            // Bob lists himself with ID "1", the first in his room. Only after that does the
            // player pick blue.
            From(bob, "LobbyNameCommand", "1", "Bob", "Terror", false);
            Press("ChooseComand.ChooseBlueComand");
            // When the countdown ends, the joining player asks the master exactly once with
            // AskAbilityNewPlayer. It only spawns after Bob answers with SpawnNewPlayer, which
            // carries the side, the mode and the map.
            Wait(17);
            Assert.Single(Sent("AskAbilityNewPlayer"));
            From(bob, "SpawnNewPlayer", "Terror", mode, "Oman");
            Wait(1);
            return bob;
        }

        /// <summary>
        /// This client's ID as a string, the form in which SendDamage and SendKill name their
        /// target. In a room the player made, Bob is added second and goes by "2"; in Bob's room he
        /// is "1".
        /// </summary>
        static string Me => PhotonNetwork.player.ID.ToString();
        /// <summary>
        /// The build index: 0 is the lobby and 1 the match, as the tests that leave a match expect.
        /// </summary>
        static int Scene => SceneManager.GetActiveScene().buildIndex;

        /// <summary>An RPC from another player arrives at the match's PhotonView.</summary>
        static void From(PhotonPlayer p, string method, params object[] args)
        {
            // FindObjectOfType picks one PhotonView in the scene, and every RPC from another
            // player is delivered to that view.
            PhotonCloud.DeliverRpc(Object.FindObjectOfType<PhotonView>(), p, method, args);
        }

        /// <summary>The RPCs this client sent to the others, by name.</summary>
        static PhotonRpcRecord[] Sent(string method) => PhotonCloud.SentRpcs.Where(r => r.Method == method).ToArray();

        [Fact]
        public void TeamChoiceCountdownAndSpawn()
        {
            // Alone in the room, the round waits for more players.
            EnterMatch();
            Assert.StartsWith("WAITING FOR MORE PLAYERS", Text("InfoText"));
            PhotonPlayer bob = PhotonCloud.AddRemotePlayer("Bob");
            From(bob, "PlayerChooseComand", bob, "Bob", "Terror");
            // Bob's team choice puts his name under the label "2", his ID.
            Assert.Equal("Bob", Text("2"));
            Press("ChooseComand.ChooseBlueComand");
            // The player's LobbyNameCommand carries its name at index 1 and its side at index 2;
            // blue is Contra.
            Assert.Contains(Sent("LobbyNameCommand"), r => (string)r.Args[2] == "Contra" && (string)r.Args[1] == GameInfo.PlayerName);
            // Wait(2) starts the countdown and Wait(15) ends it. After that the team chooser is
            // destroyed (a destroyed Unity object compares false), the player exists, and the
            // spawn was announced as Contra.
            Wait(2);
            Assert.StartsWith("GAME WILL START IN ", Text("InfoText"));
            Wait(15);
            Assert.NotNull(PlayerControl.Instance);
            Assert.False(ChooseComand.Instance);
            Assert.True(Open("TimePanelGO"));
            Assert.Equal("Contra", Sent("CreateInstancePlayer").Single().Args[2]);
        }

        [Fact]
        public void RemotePlayersAreShownMovedAnimatedAndRemoved()
        {
            PhotonPlayer bob = StartRound();
            // The local player is shown to the others: made where it spawned, moved as it lands, turned as it looks.
            Assert.NotEmpty(Sent("MoveInstancePlayer"));
            Input.SetAxis("Mouse X", 2);
            Input.SetAxis("Mouse Y", 1);
            Wait(0.2f);
            Input.SetAxis("Mouse X", 0);
            Input.SetAxis("Mouse Y", 0);
            Assert.NotEmpty(Sent("RotateInstancePlayer"));
            Assert.NotEmpty(Sent("RotateCameraPlayer"));
            // Bob's avatar is made at (-8, 8, 0) with the identity rotation (0, 0, 0, 1) and
            // becomes the single entry of EnemyGO.
            From(bob, "CreateInstancePlayer", bob, "Bob", "Terror", "Idle", 120, -8f, 8f, 0f, 0f, 0f, 0f, 1f, false, false, 0);
            GameObject avatar = SpawnDirector.Instance.EnemyGO.Single();
            Assert.Equal("Bob", Text("NamePlayerText"));
            Wait(0.1f);
            // The avatar is moved to (-4, 8, 2). The quaternion (0, 0.7071068, 0, 0.7071068) is a
            // 90 degree turn about y, and the camera pitch of -30 ends up in the chest rotation.
            // Wait(1) lets these take effect, and the position is checked within 0.1 rather than
            // exactly.
            From(bob, "MoveInstancePlayer", bob, "Bob", "Terror", "Idle", 120, -4f, 8f, 2f, false, false, 0);
            From(bob, "RotateInstancePlayer", bob, "Bob", "Terror", "Idle", 0f, 0.7071068f, 0f, 0.7071068f);
            From(bob, "RotateCameraPlayer", bob, "Bob", "Terror", "Idle", -30f);
            Wait(1);
            Assert.True(Vector3.Distance(avatar.transform.position, new Vector3(-4, 8, 2)) < 0.1f);
            Assert.Equal(90f, avatar.transform.eulerAngles.y, 1);
            Assert.Equal(-30f, avatar.GetComponent<AvatarAnim>().tempRotationChest, 0);
            // A Rifle animation switches the rifle object on at once; a Fire animation is read
            // after a short wait.
            From(bob, "SendAnimationPlayer", bob, "Rifle");
            Assert.True(avatar.GetComponent<AvatarAnim>().RifleGO.activeSelf);
            From(bob, "SendAnimationPlayer", bob, "Fire");
            Wait(0.1f);
            Assert.Equal("Fire", avatar.GetComponent<AvatarAnim>().PlayerAnimation);
            // Hiding and showing Bob toggles his avatar's active state without destroying it.
            From(bob, "HideRemotePlayer", bob);
            Assert.False(avatar.activeSelf);
            From(bob, "ShowRemotePlayer", bob);
            Assert.True(avatar.activeSelf);
            // Removing Bob from the room destroys the avatar and empties EnemyGO.
            PhotonCloud.RemoveRemotePlayer(bob);
            Wait(0.1f);
            Assert.False(avatar);
            Assert.Empty(SpawnDirector.Instance.EnemyGO);
        }

        [Fact]
        public void DeathCostsATicketAndTheMasterRespawns()
        {
            PhotonPlayer bob = StartRound();
            // Bob is put on the scoreboard first so that the kill can name him.
            From(bob, "AddPlayerLeedboard", bob, "2", "Bob", "Terror", false);
            // 60 damage out of 100 leaves 40, shown padded to three digits as 040.
            From(bob, "SendDamage", Me, 60f, "Bob", "2", "Terror", "AK47", 0, false);
            Wait(0.5f);
            Assert.Equal("040", Text("HealthText"));
            // The language is switched before the second hit, a headshot (last argument true), so
            // the death panel texts are checked in RU.
            GameInfo.Lang = "RU";
            From(bob, "SendDamage", Me, 60f, "Bob", "2", "Terror", "AK47", 0, true);
            Assert.True(Open("DeathPanelGO"));
            Assert.Equal("Кадет Bob", Text("KillerNameText"));
            Assert.Equal("Убит в голову из своего AK47", Text("KilledGunText"));
            Assert.Equal("Bob [AK47] " + GameInfo.PlayerName, Text("KillsText"));
            // The blue side's respawn count drops from 30 to 029. That is the same 30 that
            // ScoreboardsRewardsAndResults spends for red to end a match.
            Assert.Equal("029", Text("RespawnContraText"));
            Assert.Equal("ВОЗРОЖДЕНИЕ ЧЕРЕЗ 5...", Text("DeadTimer"));
            // Wait(5.5f) outlasts the 5 shown in DeadTimer. The master respawns itself at full
            // life, which makes a second CreateInstancePlayer.
            Wait(5.5f);
            Assert.False(Open("DeathPanelGO"));
            Assert.Equal(100, PlayerControl.Instance.Life);
            Assert.Equal(2, Sent("CreateInstancePlayer").Length);
        }

        [Fact]
        public void ClockFromTheMasterEndsTheMatchAndTheNextRoomFollowsHim()
        {
            PhotonPlayer bob = RoundInBobsRoom();
            // Bob sets the counts to 12 and 10, with blue ahead, and the clock to 0 minutes 2
            // seconds. When time runs out, blue wins on the higher count.
            From(bob, "SetTeamCount", 12, 10, 0, 0);
            From(bob, "SetTime", 0, 2);
            Wait(1.1f);
            Assert.Equal("00:", Text("Minutes"));
            Wait(2);
            Assert.True(Open("EndGamePanelGO"));
            Assert.Equal("Blue Team Wins!", Text("WinText"));
            Wait(3);
            // Three seconds after the end panel, the player has left the room.
            Assert.False(PhotonNetwork.inRoom);
            // Bob's next room; the board counts down, then the player follows him there.
            BobsRoom("Room555555", "TDM");
            Wait(14);
            Assert.Equal("Room555555", PhotonNetwork.room.name);
            Assert.Equal(1, Scene);
        }

        /// <summary>The texts of a scoreboard row, in order.</summary>
        static string Row(GameObject row) => string.Join(" ", row.GetComponentsInChildren<Text>().Select(t => t.text.Trim()));

        [Fact]
        public void ScoreboardsRewardsAndResults()
        {
            PhotonPlayer bob = StartRound();
            // Bob is on the board so that his row can be found below.
            From(bob, "AddPlayerLeedboard", bob, "2", "Bob", "Terror", false);
            // Bob's client reports that the player killed him.
            From(bob, "SendKill", bob, "Bob", "2", "Terror", 100f, "MP5", GameInfo.PlayerName, "Contra", Me, 0, false, false);
            // The kill pays +5 at once. Scoreboard rows read name, kills, deaths: the player has 1
            // 0 and Bob has 0 1.
            Assert.Equal("+5", Text("Coins"));
            Press("OptionsGame.ShowOptionsWindow");
            Assert.Equal(GameInfo.PlayerName + " 1 0", Row(OptionsGame.Instance.LeedItemsContras.Single(r => r.name == GameInfo.PlayerName)));
            Assert.Equal("Bob 0 1", Row(OptionsGame.Instance.LeedItemsTerrors.Single(r => r.name == "Bob")));
            Press("OptionsGame.HideOptionsWindow");
            // Bob's side runs out of respawns: the match ends, the board pays the winners' rate plus the kill's coins.
            for (int i = 0; i < 30; i++) From(bob, "DecrementTeamCountToServer", bob, "Terror");
            Wait(2);
            Assert.Equal("Blue Team Wins!", Text("WinText"));
            GameObject board = LeedBoard.Instance.ItemContainer;
            // The player gets 30, the winners' rate of 25 plus the 5 from the kill. Bob, on the
            // losing side with no kill, gets 15. The amounts are space-padded after the plus sign.
            Assert.Contains(GameInfo.PlayerName + " 1 0 +    30", Enumerable.Range(0, board.transform.childCount).Select(i => Row(board.transform.GetChild(i).gameObject)));
            Assert.Contains("Bob 0 1 +    15", Enumerable.Range(0, board.transform.childCount).Select(i => Row(board.transform.GetChild(i).gameObject)));
            // The master takes the match on into a room of his own; leaving it shows what the match brought.
            Wait(12);
            Assert.Equal(1, Scene);
            Assert.True(PhotonNetwork.isMasterClient);
            Assert.StartsWith("Room", PhotonNetwork.room.name);
            // Quitting shows the progress window with the 30 coins and 1 kill. Hiding it and
            // waiting 2.1 brings the rooms browser back at full scale.
            Press("OptionsGame.QuitGame");
            Wait(3);
            Assert.Equal("YOU'VE EARNED: 30 COINS", Text("CoinsText"));
            Assert.Equal("YOU KILLED: 1", Text("KilledText"));
            Press("GameProgress.HideGameProgress");
            Wait(2.1f);
            Assert.Equal(Vector3.one, RoomsBrowser.Instance.transform.localScale);
        }

        [Fact]
        public void ClassicRoundEndsWhenASideHasNoOneStandingThenRestarts()
        {
            // A Classic round with Bob and Carol both on red.
            PhotonPlayer bob = StartRound("Classic");
            PhotonPlayer carol = PhotonCloud.AddRemotePlayer("Carol");
            From(bob, "AddPlayerLeedboard", bob, "2", "Bob", "Terror", false);
            From(carol, "AddPlayerLeedboard", carol, "3", "Carol", "Terror", false);
            // Carol still stands after Bob falls: the round goes on.
            From(bob, "SendKill", bob, "Bob", "2", "Terror", 100f, "MP5", GameInfo.PlayerName, "Contra", Me, 0, false, false);
            // One red player still stands after Bob falls, so no TeamWinMatch has been sent 5
            // seconds on.
            Wait(5);
            Assert.Empty(Sent("TeamWinMatch"));
            // Carol's death leaves red with no one standing, and 4.1 later blue has won the round.
            // In round modes RespawnContraText counts rounds won, so 001 is blue's first. The
            // player's own PlayerControl is gone between rounds.
            From(carol, "SendKill", carol, "Carol", "3", "Terror", 100f, "MP5", GameInfo.PlayerName, "Contra", Me, 0, false, false);
            Wait(4.1f);
            Assert.Equal("Blue Team Wins!", Text("TeamWinText"));
            Assert.Equal("001", Text("RespawnContraText"));
            Assert.False(PlayerControl.Instance);
            // The next round: everybody back (the master respawns itself), the others restart with RestartMatch.
            Wait(2);
            Assert.Single(Sent("RestartMatch"));
            Assert.True(PlayerControl.Instance);
            Assert.Equal(2, Sent("CreateInstancePlayer").Length);
        }

        [Fact]
        public void OptionsWindowInTheMatch()
        {
            // The profile has the sound off: the match is silent.
            SignIn();
            // The sound is turned off after SignIn and before the match is entered, and the
            // match's AudioListener volume is 0.
            Options.SoundOn = false;
            QuickGame();
            Assert.Equal(0f, AudioListener.volume);
            PhotonPlayer bob = PhotonCloud.AddRemotePlayer("Bob");
            From(bob, "PlayerChooseComand", bob, "Bob", "Terror");
            Press("ChooseComand.ChooseBlueComand");
            Wait(20);
            // Opening the options window shows the current look sensitivity. Within 0.2 the player
            // is hidden from the others, one HideRemotePlayer.
            Press("OptionsGame.ShowOptionsWindow");
            Assert.Equal(Options.MouseSensevity.ToString(), Text("OptionsLookSensevitySliderValue"));
            Wait(0.2f);
            Assert.Single(Sent("HideRemotePlayer"));
            // The look sensitivity slider: the player's look follows it, and closing the window saves it.
            Host.Type("OptionsGame.OptionsLookSensevitySlider", "30");
            Assert.Equal("30", Text("OptionsLookSensevitySliderValue"));
            Assert.Equal(new Vector2(30, 30), vp_FPInputMobile.Instance.MouseLookSensitivity);
            // Closing the window shows the player again and stores the value as the SelectedSens
            // statistic. The statistic is read back through its callback, after Wait(0.1f) lets
            // the callback run.
            Press("OptionsGame.HideOptionsWindow");
            Wait(0.5f);
            Assert.Single(Sent("ShowRemotePlayer"));
            int saved = 0;
            PlayFab.PlayFabClientAPI.GetUserStatistics(new PlayFab.ClientModels.GetUserStatisticsRequest(), r => saved = r.UserStatistics["SelectedSens"], e => { });
            Wait(0.1f);
            Assert.Equal(30, saved);
            // Quitting from the match returns to the lobby scene and leaves the room.
            Press("OptionsGame.QuitGame");
            Wait(1);
            Assert.Equal(0, Scene);
            Assert.False(PhotonNetwork.inRoom);
        }

        /// <summary>The in-match scoreboard's row of a player.</summary>
        static GameObject OptionsRow(string player) => OptionsGame.Instance.LeedItemsContras.Concat(OptionsGame.Instance.LeedItemsTerrors).Single(r => r.name == player);

        [Fact]
        public void BuilderMasterGivesAndTakesBuildRights()
        {
            // A Builder match in which the player picks blue with no second player. After the
            // countdown, the master holds admin rights and there is no time panel.
            EnterMatch("Builder");
            Press("ChooseComand.ChooseBlueComand");
            Wait(17);
            Assert.True(PhotonServer.Instance.FindAdminRightsPlayer(Me));
            Assert.False(Open("TimePanelGO"));
            PhotonPlayer bob = PhotonCloud.AddRemotePlayer("Bob");
            From(bob, "AddPlayerLeedboard", bob, "2", "Bob", "Contra", false);
            // Only the master gives rights.
            From(bob, "ChangeRights", "Bob", true);
            Assert.False(PhotonServer.Instance.FindAdminRightsPlayer("2"));
            // The first child of Bob's row holds Allow and Disallow. Allow grants rights to "2"
            // and sends ChangeRights with Bob's name and true; Disallow then appears and takes the
            // rights back.
            Transform cells = OptionsRow("Bob").transform.GetChild(0);
            Assert.True(cells.Find("Allow").gameObject.activeSelf);
            cells.Find("Allow").GetComponent<AdminRightsButton>().AllowEdit();
            Assert.True(PhotonServer.Instance.FindAdminRightsPlayer("2"));
            Assert.Equal(new object[] { "Bob", true }, Sent("ChangeRights").Single().Args);
            Assert.True(cells.Find("Disallow").gameObject.activeSelf);
            cells.Find("Disallow").GetComponent<AdminRightsButton>().DisAllowEdit();
            Assert.False(PhotonServer.Instance.FindAdminRightsPlayer("2"));
        }

        [Fact]
        public void BuildingWaitsForTheMastersPermission()
        {
            PhotonPlayer bob = RoundInBobsRoom("Builder");
            // Building without rights shows the permission message, and the message is gone after
            // 4.1.
            FireButton.Instance.OnPointerDown(null);
            Assert.Equal("You have no rights to build blocks. Ask the server master for permission", Text("ServiceInfoText"));
            Wait(4.1f);
            Assert.Null(Text("ServiceInfoText"));
            // Once the master grants rights by the player's name, pressing fire shows no message.
            From(bob, "ChangeRights", GameInfo.PlayerName, true);
            FireButton.Instance.OnPointerDown(null);
            Assert.Null(Text("ServiceInfoText"));
        }

        [Fact]
        public void MasterKicksAPlayer()
        {
            PhotonPlayer bob = StartRound();
            From(bob, "AddPlayerLeedboard", bob, "2", "Bob", "Terror", false);
            Wait(0.1f);
            // The ban button in the player's own row is scaled to zero, so the master has no way
            // to ban itself.
            Assert.Equal(Vector3.zero, OptionsRow(GameInfo.PlayerName).GetComponentInChildren<BanSystem>().transform.localScale);
            // Banning Bob opens a confirmation that names him. Confirming closes it and sends
            // SendBan addressed to Bob.
            OptionsRow("Bob").GetComponentInChildren<BanSystem>().Ban();
            Assert.True(Open("BanPlayerWindow"));
            Assert.Equal("Do you want to ban\nBob ?", Text("BanPlayerText"));
            Press("GameUI.ConfirmBan");
            Assert.False(Open("BanPlayerWindow"));
            Assert.Equal(bob, Sent("SendBan").Single().ToPlayer);
        }

        [Fact]
        public void AKickedPlayerIsBackInTheLobbyToldWhy()
        {
            PhotonPlayer bob = JoinBob();
            // Only the master bans.
            From(PhotonCloud.AddRemotePlayer("Carol"), "SendBan");
            Wait(1);
            Assert.Equal(1, Scene);
            From(bob, "SendBan");
            Wait(1);
            Assert.Equal(0, Scene);
            Assert.Equal("You banned", Text("Message"));
        }

        [Fact]
        public void ChatReachesEveryPlayerOnceTheRoundIsOn()
        {
            EnterMatch();
            // A chat message sent before the round starts is not sent to anyone.
            Host.Type("ChatMessage", "too early");
            Press("Chat.SendChat");
            Assert.Empty(Sent("SendChatMessageToAll"));
            PhotonPlayer bob = PhotonCloud.AddRemotePlayer("Bob");
            From(bob, "PlayerChooseComand", bob, "Bob", "Terror");
            Press("ChooseComand.ChooseBlueComand");
            Wait(17);
            // Once the round is on, the message is sent with name, side and text, and the input
            // field is emptied. Lines in ChatText read "name: text", one per line.
            Host.Type("ChatMessage", "hello all");
            Press("Chat.SendChat");
            Assert.Equal(new object[] { GameInfo.PlayerName, "Contra", "hello all" }, Sent("SendChatMessageToAll").Single().Args);
            Assert.Null(Host.Texts().FirstOrDefault(t => t.StartsWith("ChatMessage [")));
            From(bob, "SendChatMessageToAll", "Bob", "Terror", "hi");
            Assert.Equal(GameInfo.PlayerName + ": hello all\nBob: hi", Text("ChatText"));
        }

        [Fact]
        public void InfectionMasterIsTheFirstZombie()
        {
            // As master of an Infection room, the player is put on Terror before choosing.
            EnterMatch("Infection");
            Assert.Equal("Terror", GameInfo.PlayerID);
            PhotonPlayer bob = PhotonCloud.AddRemotePlayer("Bob");
            From(bob, "PlayerChooseComand", bob, "Bob", "Contra");
            // After the countdown the player is the first zombie, with zombie hands and 800 life.
            // Its CreateInstancePlayer arguments at 12 and 13, the two flags after the rotation,
            // are both true.
            Wait(17);
            Assert.True(PlayerAnimation.Instance.ZombieHandsGO.activeSelf);
            Assert.Equal(800, PlayerControl.Instance.Life);
            Assert.Equal(new object[] { true, true }, Sent("CreateInstancePlayer").Single().Args.Skip(12).Take(2).ToArray());
            // The others' zombies wear the zombie skin.
            PhotonPlayer carol = PhotonCloud.AddRemotePlayer("Carol");
            // Carol's zombie is announced with the flags true and false. It wears ZombieM and has
            // 400 life, half of the first zombie's 800.
            From(carol, "CreateInstancePlayer", carol, "Carol", "Terror", "Zombie", 0, 8f, 7.5f, 10f, 0f, 0f, 0f, 1f, true, false, 0);
            AvatarAnim zombie = SpawnDirector.Instance.EnemyGO.Single().GetComponent<AvatarAnim>();
            Assert.Same(zombie.ZombieM, zombie.PlayerMesh.sharedMaterial);
            Assert.Equal(400, zombie.GetComponent<Unit>().Life);
            // Bob, a survivor, stands in reach of the zombie's hands (the red side spawns at x -8): the hit is a zombie's.
            From(bob, "CreateInstancePlayer", bob, "Bob", "Contra", "Rifle", 0, -8f, 7.5f, 1.5f, 0f, 0f, 0f, 1f, false, false, 0);
            Wait(3.5f);
            FireButton.Instance.OnPointerDown(null);
            Wait(0.1f);
            FireButton.Instance.OnPointerUp(null);
            PhotonRpcRecord hit = Sent("SendDamage").Single();
            Assert.Equal("2", hit.Args[0]);
            Assert.Equal("Zombie", hit.Args[5]);
            // Bob's client reports his death by the zombie and asks to come back: he comes back infected,
            // and with the last survivor down the infected win the round.
            From(bob, "AddPlayerLeedboard", bob, "2", "Bob", "Contra", false);
            // When Bob reports his death and asks to come back, the master sends ReSpawnPlayer
            // with Terror. Bob moves to the Terror list and to the Terror board, and 4.1 later the
            // infected have won.
            From(bob, "SendKill", bob, "Bob", "2", "Contra", 240f, "Zombie", GameInfo.PlayerName, "Terror", Me, 0, true, false);
            From(bob, "AskRebornPlayer", bob, "Terror", false);
            Assert.Equal(new object[] { "Terror" }, Sent("ReSpawnPlayer").Single().Args);
            Assert.Contains(PhotonServer.Instance.LidPlayersTerror, p => p.NamePlayer == "Bob");
            Assert.Contains(OptionsRow("Bob"), OptionsGame.Instance.LeedItemsTerrors);
            Wait(4.1f);
            Assert.Equal("Infected Wins!", Text("TeamWinText"));
            // Who joins now finds Bob on the infected side.
            PhotonPlayer dave = PhotonCloud.AddRemotePlayer("Dave");
            // A new player who asks for the teams gets Bob's LobbyNameCommand with Terror as his
            // side.
            From(dave, "AskAllPlayersForChooseComand", dave);
            Assert.Equal("Terror", Sent("LobbyNameCommand").Single(r => r.ToPlayer == dave && (string)r.Args[1] == "Bob").Args[2]);
        }

        [Fact]
        public void ASurvivorKilledByAZombieComesBackInfected()
        {
            PhotonPlayer bob = RoundInBobsRoom("Infection");
            Wait(3);
            // After joining Bob's Infection room, the player is not a zombie.
            Assert.False(PlayerAnimation.Instance.ZombieHandsGO.activeSelf);
            // A killing zombie hit moves the player to Terror and marks it as a zombie. After 5.5
            // it asks to be reborn as Terror with false.
            From(bob, "SendDamage", Me, 100f, "Bob", "1", "Terror", "Zombie", 0, false);
            Assert.Equal("Terror", GameInfo.PlayerID);
            Assert.True(GameInfo.Zombie);
            Wait(5.5f);
            Assert.Equal(new object[] { "Terror", false }, Sent("AskRebornPlayer").Single().Args.Skip(1).ToArray());
            // The master's ReSpawnPlayer brings the player back with zombie hands and 400 life.
            From(bob, "ReSpawnPlayer", "Terror");
            Wait(0.1f);
            Assert.True(PlayerAnimation.Instance.ZombieHandsGO.activeSelf);
            Assert.Equal(400, PlayerControl.Instance.Life);
        }

        [Theory]
        [InlineData("Classic", 1, 1, "Round draw!")]
        [InlineData("Infection", 0, 2, "Infected Wins!")]
        [InlineData("Invasion", 2, 0, "Survivors Wins!")]
        public void RoundModesEndOnTheRoundsWon(string mode, int winsBlue, int winsRed, string banner)
        {
            // The counts are set equal at 21 each, so only the rounds won decide the end. Blue's
            // wins are shown padded: 2 becomes 002. Classic at 1 to 1 is a draw, Infection with 2
            // for red goes to the infected, and Invasion with 2 for blue goes to the survivors.
            PhotonPlayer bob = RoundInBobsRoom(mode);
            From(bob, "SetTeamCount", 21, 21, winsBlue, winsRed);
            Assert.Equal(winsBlue.ToString("000"), Text("RespawnContraText"));
            From(bob, "SetTime", 0, 1);
            Wait(3);
            Assert.Equal(banner, Text("WinText"));
        }

        [Fact]
        public void ARespawnMayMoveThePlayerToTheSmallerSide()
        {
            PhotonPlayer bob = RoundInBobsRoom();
            Wait(3);
            // 150 damage kills the player, and a ticket is spent for Contra.
            From(bob, "SendDamage", Me, 150f, "Bob", "1", "Terror", "AK47", 0, false);
            Assert.Equal("Contra", Sent("DecrementTeamCountToServer").Single().Args[1]);
            // The player asks to be reborn as Contra. The master answers Terror, so the
            // autobalance notice is shown and the new spawn is announced as Terror. The notice is
            // gone 5.1 later.
            Wait(5.5f);
            Assert.Equal("Contra", Sent("AskRebornPlayer").Single().Args[1]);
            From(bob, "ReSpawnPlayer", "Terror");
            Assert.Equal("AUTOBALANCE: Team changed!", Text("ZombieSpawnCountDown"));
            Assert.Equal("Terror", Sent("CreateInstancePlayer").Last().Args[2]);
            Wait(5.1f);
            Assert.Null(Text("ZombieSpawnCountDown"));
        }

        [Fact]
        public void ALateJoinerGetsThePlayersAndTheScoreboard()
        {
            PhotonPlayer bob = StartRound();
            From(bob, "AddPlayerLeedboard", bob, "2", "Bob", "Terror", false);
            PhotonPlayer carol = PhotonCloud.AddRemotePlayer("Carol");
            // A late joiner asking for the teams gets one LobbyNameCommand per listed player,
            // addressed to her: name, side and True.
            From(carol, "AskAllPlayersForChooseComand", carol);
            Assert.Equal(new[] { GameInfo.PlayerName + " Contra True", "Bob Terror True" },
                Sent("LobbyNameCommand").Where(r => r.ToPlayer == carol).Select(r => r.Args[1] + " " + r.Args[2] + " " + r.Args[3]));
            // Asking to be let in returns SpawnNewPlayer with the mode and the map, and two
            // scoreboard entries, the player's and Bob's, are sent to her.
            From(carol, "AskAbilityNewPlayer", carol);
            Assert.Equal(new object[] { "TDM", GameInfo.GameMap }, Sent("SpawnNewPlayer").Single().Args.Skip(1).ToArray());
            Assert.Equal(2, Sent("OptionsLidboardEntry").Count(r => r.ToPlayer == carol));
        }

        [Fact]
        public void WithoutTheMastersAnswerTheMatchIsLeft()
        {
            PhotonPlayer bob = JoinBob();
            From(bob, "LobbyNameCommand", "1", "Bob", "Terror", false);
            Press("ChooseComand.ChooseBlueComand");
            // Bob never answers AskAbilityNewPlayer. The player stays in the match at first.
            Wait(17);
            Assert.Equal(1, Scene);
            // A player listed after the countdown does not start the round a second time.
            From(bob, "LobbyNameCommand", "3", "Carol", "Terror", false);
            Wait(1);
            Assert.Single(Sent("AskAbilityNewPlayer"));
            Wait(3);
            Assert.Equal(0, Scene);
        }

        [Fact]
        public void LeavingTheTeamChoiceGoesBackToTheRooms()
        {
            EnterMatch();
            // Leaving from the team chooser returns to the lobby scene, out of the room, with the
            // lobby on its LobbyPanel state.
            Press("ChooseComand.ExitGame");
            Wait(3);
            Assert.Equal(0, Scene);
            Assert.False(PhotonNetwork.inRoom);
            Assert.Equal(PLobbyState.LobbyPanel, PLobby.MyLoobyState);
        }

        [Fact]
        public void ZombieModeInfectedWearTheZombieSkin()
        {
            EnterMatch("Zombie");
            PhotonPlayer bob = PhotonCloud.AddRemotePlayer("Bob");
            From(bob, "PlayerChooseComand", bob, "Bob", "Contra");
            // In Zombie mode the red pick makes the player infected, with 200 life and
            // ZombiePapaSkin on the first of AllWillyObjects.
            Press("ChooseComand.ChooseRedComand");
            Wait(17);
            Assert.True(PlayerAnimation.Instance.ZombieHandsGO.activeSelf);
            Assert.Equal(200, PlayerControl.Instance.Life);
            Assert.Same(GameInfo.Instance.ZombiePapaSkin, PlayerAnimation.Instance.AllWillyObjects[0].sharedMaterial);
        }

        [Fact]
        public void DeathmatchEndsWithTheTopScorer()
        {
            // In a DM room Bob lists himself under ID "1" on Contra, the player's side.
            PhotonPlayer bob = RoundInBobsRoom("DM");
            From(bob, "AddPlayerLeedboard", bob, "1", "Bob", "Contra", false);
            Wait(3);
            // A killing hit spends no team ticket in DM.
            From(bob, "SendDamage", Me, 150f, "Bob", "1", "Contra", "AK47", 0, false);
            Assert.Empty(Sent("DecrementTeamCountToServer"));
            From(bob, "SetTime", 0, 1);
            Wait(3);
            // After time runs out, Bob sends empty scoreboards and then ShapeLidboard. The banner
            // names Bob as the top scorer, and the player is paid 15.
            From(bob, "AllLidboard", new byte[0], new byte[0]);
            From(bob, "ShapeLidboard");
            Assert.Equal("Bob Wins!", Text("WinText"));
            Assert.Equal("+15", Text("Coins"));
        }
    }
}
