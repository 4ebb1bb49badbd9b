/*
 * Drives the lobby's matchmaking through the game host. Each test first calls ChooseGame, which
 * signs a new generated account in and stops at the game choice, since the lobby handlers it
 * presses exist only after the splash, language and login steps and their waits. The test then
 * seeds rooms that other players hold, all on one map, so map checks can rely on it. It uses quick
 * game or the room browser and checks which room is joined and that the match scene loads. Rows
 * reads only the browser's shown page, and Tap presses one row and lets a second run.
 */
using GameHost;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace GameTests
{
    public class MatchmakingTests : Play
    {
        /// <summary>First start up to the main menu (language, generated account), then Play and a region.</summary>
        void ChooseGame()
        {
            // StartTests sees the language panel after 12 seconds, so 13 seconds get past the
            // splash before the language handler is pressed.
            Wait(13);
            Press("PLobby.ChooseLang", "EN");
            Press("LogIn.LoginToGame");
            // Gives the sign-in answer time to arrive before the Play button is used.
            Wait(5);
            Press("PLobby.PlayButton");
            Press("PLobby.ChooseRegion", "eu");
            Assert.True(Open("ChooseGamePanel"));
        }

        /// <summary>A room other players made, on the Oman map.</summary>
        static Room RemoteRoom(string name, string mode, string pass, byte max, params string[] players) => Host.RemoteRoom(name, mode, "Oman", pass, max, players);

        /// <summary>
        /// Counts only the RoomInstance rows under the container, so the result is the shown page,
        /// not every room: the browsing test sees 30 rows for 32 rooms.
        /// </summary>
        static RoomInstance[] Rows() => RoomsBrowser.Instance.RoomsContainer.GetComponentsInChildren<RoomInstance>();

        void Tap(RoomInstance row)
        {
            // No pointer event data is built; the row's press handler is called straight, and the
            // wait lets the join answer and any scene load run.
            row.OnPointerDown(null);
            Wait(1);
        }

        [Fact]
        public void QuickGameJoinsAnOpenRoomOfTheModeAndLoadsTheMatch()
        {
            ChooseGame();
            // Of the three rooms, only the last has no password and the mode quick game looks for,
            // so the locked room and the other-mode room must both be skipped.
            RemoteRoom("Locked", "TDM", "123", 10, "Ann");
            RemoteRoom("Other mode", "DM", "", 10, "Ben");
            RemoteRoom("Open", "TDM", "", 10, "Cid");
            Press("PLobby.ChooseQuickGame");
            Assert.True(Open("ConnectingPanel"));
            Wait(1);
            Assert.Equal("Open", PhotonNetwork.room.name);
            Assert.Equal("Cid", GameInfo.MasterID);
            Assert.Equal("Oman", GameInfo.GameMap);
            // The match scene is build index 1; the lobby's PLobby object is gone with the lobby
            // scene, while a PhotonServer object is present.
            Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
            Assert.Null(Object.FindObjectOfType<PLobby>());
            Assert.NotNull(Object.FindObjectOfType<PhotonServer>());
        }

        [Fact]
        public void QuickGameWithoutAFittingRoomMakesItsOwn()
        {
            ChooseGame();
            RemoteRoom("Locked", "TDM", "123", 10, "Ann");
            RemoteRoom("Other mode", "DM", "", 10, "Ben");
            Press("PLobby.ChooseQuickGame");
            Wait(1);
            // With no fitting room, the player creates one and so is its master client.
            Assert.True(PhotonNetwork.isMasterClient);
            // The new room's properties carry the mode, an empty password and the player's own
            // name as master.
            Hashtable p = PhotonNetwork.room.customProperties;
            Assert.Equal("TDM", p["type"]);
            Assert.Equal("", p["Pass"]);
            Assert.Equal(GameInfo.PlayerName, p["MasterID"]);
            Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        }

        [Fact]
        public void RoomBrowserListsPagesAndJoinsARow()
        {
            ChooseGame();
            RemoteRoom("Busy", "TDM", "", 10, "Ann", "Ben", "Cid");
            // One three-player TDM room plus 31 DM rooms make 32 rooms, two more than a page of
            // 30, so a second page holds 2.
            for (int i = 0; i < 31; i++) RemoteRoom("Room" + i, "DM", "", 10, "P" + i);
            Press("PLobby.ChooseBrowseRooms");
            Wait(1);
            RoomInstance[] rows = Rows();
            Assert.Equal(30, rows.Length);
            Assert.Equal("Busy", rows[0].Name);
            // The players text is players over maximum, and the mode code TDM shows under its full
            // name.
            Assert.Equal("3/10", rows[0].PlayersText.text);
            Assert.Equal("Team Deathmatch", rows[0].ModeNameText.text);
            Assert.Equal("1 - 30", Text("NumRooms"));
            Assert.Equal(32, AllRandomRooms.Instance.AllRooms.Count);
            // Increase moves to rooms 31 to 32, which is 2 rows; Decrease returns to the 30 rows
            // of the first page.
            Press("SwitchRooms.SwitchRoomIncrease");
            Assert.Equal(2, Rows().Length);
            Assert.Equal("31 - 32", Text("NumRooms"));
            Press("SwitchRooms.SwitchRoomDecrease");
            Assert.Equal(30, Rows().Length);
            Tap(Rows()[0]);
            Assert.Equal("Busy", PhotonNetwork.room.name);
            // Joining adds the player to the room's three, so the count is 4.
            Assert.Equal(4, PhotonNetwork.room.playerCount);
            Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
        }

        [Fact]
        public void LockedRoomAsksForItsPasswordAndRefusesAWrongOne()
        {
            ChooseGame();
            RemoteRoom("Secret", "TDM", "4321", 10, "Ann");
            Press("PLobby.ChooseBrowseRooms");
            Wait(1);
            // A row of a room with a password shows its lock object.
            Assert.True(Rows()[0].LockRoom.activeSelf);
            Press("RoomInstance.EnterToCloseRoom");
            // The password window counts as open when its x scale is 1.
            Assert.Equal(1, RoomsBrowser.Instance.EnterPasswordWindow.transform.localScale.x);
            // A wrong password comes first, so the join is refused, the error panel shows and the
            // player stays outside any room.
            Host.Type("PasswIF", "1234");
            Press("RoomsBrowser.EnterToClosedRoom");
            Wait(1);
            Assert.Equal("Wrong password", Text("ErrorPanel"));
            Assert.False(PhotonNetwork.inRoom);
            Press("RoomInstance.EnterToCloseRoom");
            Host.Type("PasswIF", "4321");
            Press("RoomsBrowser.EnterToClosedRoom");
            Wait(1);
            Assert.Equal("Secret", PhotonNetwork.room.name);
            // The right password joins and is kept in GameInfo.RoomPassw.
            Assert.Equal("4321", GameInfo.RoomPassw);
        }

        [Fact]
        public void ARowIsRefusedWhenTheRoomIsFullClosedSinceTheListOrTheConnectionIsLost()
        {
            ChooseGame();
            // A room whose maximum is 2 already holds two players, so it is full.
            RemoteRoom("Full", "TDM", "", 2, "Ann", "Ben");
            Room closing = RemoteRoom("Closing", "TDM", "", 10, "Cid");
            Press("PLobby.ChooseBrowseRooms");
            Wait(1);
            Tap(System.Array.Find(Rows(), r => r.Name == "Full"));
            Assert.Equal("Lobby is full", Text("Message"));
            // The room closes after the list was built, so its row is still tapped but the join
            // fails.
            closing.open = false;
            Tap(System.Array.Find(Rows(), r => r.Name == "Closing"));
            Assert.Equal("Error join. Try later", Text("Message"));
            Assert.False(PhotonNetwork.inRoom);
            // After a refused join, the browser stays open at x scale 1, and the list now shows a
            // single row.
            Assert.Equal(1, RoomsBrowser.Instance.transform.localScale.x);
            Assert.Single(Rows());
            // With the connection dropped, a tap gives the unstable-connection message and returns
            // the player to the lobby panel, inside the lobby again.
            PhotonNetwork.Disconnect();
            Wait(1);
            Tap(Rows()[0]);
            Assert.Equal("Connection unstable", Text("Message"));
            Assert.True(PhotonNetwork.insideLobby);
            Assert.Equal(PLobbyState.LobbyPanel, PLobby.MyLoobyState);
        }
    }
}
