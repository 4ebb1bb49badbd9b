using System.Linq;
using GameHost;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace GameTests
{
    /// <summary>
    /// Scene 1 reached as a player reaches it: the menu, the sign-in, then a quick game. The other players
    /// are played through the Photon stand-in: they join, and their RPCs arrive at the match's PhotonView.
    /// </summary>
    public class MatchTests : Play
    {
        void SignIn()
        {
            Wait(13);
            Press("PLobby.ChooseLang", "EN");
            Press("LogIn.LoginToGame");
            Wait(5);
        }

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
            GameInfo.GameMode = mode;
            QuickGame();
        }

        /// <summary>A quick game into the room Bob made and is the master of; returns Bob.</summary>
        PhotonPlayer JoinBob(string mode = "TDM")
        {
            SignIn();
            RoomOptions o = new RoomOptions { MaxPlayers = 10, CustomRoomPropertiesForLobby = new[] { "type", "map", "Pass", "NoRotation", "MasterID" } };
            o.CustomRoomProperties = new Hashtable { { "type", mode }, { "map", "Oman" }, { "Pass", "" }, { "NoRotation", false }, { "MasterID", "Bob" } };
            PhotonPlayer bob = PhotonCloud.CreateRemoteRoom("Bob 1", o, "Bob").Players[0];
            GameInfo.GameMode = mode;
            QuickGame();
            return bob;
        }

        /// <summary>The master with Bob on the red side: the player takes the blue one and the round starts.</summary>
        PhotonPlayer StartRound(string mode = "TDM")
        {
            EnterMatch(mode);
            PhotonPlayer bob = PhotonCloud.AddRemotePlayer("Bob");
            From(bob, "PlayerChooseComand", bob, "Bob", "Terror");
            Press("ChooseComand.ChooseBlueComand");
            Wait(20);
            return bob;
        }

        static string Me => PhotonNetwork.player.ID.ToString();
        static int Scene => SceneManager.GetActiveScene().buildIndex;

        /// <summary>An RPC from another player arrives at the match's PhotonView.</summary>
        static void From(PhotonPlayer p, string method, params object[] args)
        {
            PhotonCloud.DeliverRpc(Object.FindObjectOfType<PhotonView>(), p, method, args);
        }

        /// <summary>The RPCs this client sent to the others, by name.</summary>
        static PhotonRpcRecord[] Sent(string method) => PhotonCloud.SentRpcs.Where(r => r.Method == method).ToArray();

        [Fact]
        public void TeamChoiceCountdownAndSpawn()
        {
            EnterMatch();
            Assert.StartsWith("WAITING FOR MORE PLAYERS", Text("InfoText"));
            PhotonPlayer bob = PhotonCloud.AddRemotePlayer("Bob");
            From(bob, "PlayerChooseComand", bob, "Bob", "Terror");
            Assert.Equal("Bob", Text("2"));
            Press("ChooseComand.ChooseBlueComand");
            Assert.Contains(Sent("LobbyNameCommand"), r => (string)r.Args[2] == "Contra" && (string)r.Args[1] == GameInfo.PlayerName);
            Wait(2);
            Assert.StartsWith("GAME WILL START IN ", Text("InfoText"));
            Wait(15);
            Assert.NotNull(PlayerControl.Instance);
            Assert.False(ChooseComand.Instance);
            Assert.True(Open("TimePanelGO"));
            Assert.Equal("Contra", Sent("CreateInstancePlayer").Single().Args[2]);
        }
    }
}
