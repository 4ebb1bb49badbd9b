using System;
using System.Linq;
using GameHost;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace GameTests
{
    public class MatchTests : Play
    {
        readonly ITestOutputHelper log;
        public MatchTests(ITestOutputHelper log) { this.log = log; }

        /// <summary>First start, sign-in, then a quick game of the mode: the player makes the room and is its master.</summary>
        void EnterMatch(string mode = "TDM")
        {
            Wait(13);
            Press("PLobby.ChooseLang", "EN");
            Press("LogIn.LoginToGame");
            Wait(5);
            GameInfo.GameMode = mode;
            Press("PLobby.PlayButton");
            Press("PLobby.ChooseRegion", "eu");
            Press("PLobby.ChooseQuickGame");
            Wait(2);
        }

        static PhotonView View => UnityEngine.Object.FindObjectOfType<PhotonView>();

        /// <summary>An RPC from another player arrives.</summary>
        static void From(PhotonPlayer p, string method, params object[] args) => PhotonCloud.DeliverRpc(View, p, method, args);

        static void Dump(System.IO.StringWriter sw, string title)
        {
            sw.WriteLine("== " + title);
            foreach (string t in Host.Texts()) sw.WriteLine(t);
            sw.WriteLine(string.Join(", ", Host.Panels()));
        }

        [Fact]
        public void Explore()
        {
            var sw = new System.IO.StringWriter();
            Host.Out = sw;
            Console.SetOut(sw);
            try {
            EnterMatch();
            PhotonPlayer bob = PhotonCloud.AddRemotePlayer("Bob");
            From(bob, "PlayerChooseComand", bob, "Bob", "Terror");
            Press("ChooseComand.ChooseBlueComand");
            Wait(18);
            From(bob, "CreateInstancePlayer", bob, "Bob", "Terror", "Rifle", 0, -8f, 8f, 0f, 0f, 0f, 0f, 1f, false, false, 0);
            From(bob, "AddPlayerLeedboard", bob, "2", "Bob", "Terror", false);
            Dump(sw, "bob in");
            string me = PhotonNetwork.player.ID.ToString();
            From(bob, "SendDamage", me, 60f, "Bob", "2", "Terror", "AK47", 0, false);
            Dump(sw, "hit");
            From(bob, "SendDamage", me, 60f, "Bob", "2", "Terror", "AK47", 0, true);
            Dump(sw, "killed");
            Wait(6);
            Dump(sw, "respawned");
            for (int i = 0; i < 30; i++) From(bob, "DecrementTeamCountToServer", bob, "Terror");
            Wait(2);
            Dump(sw, "end");
            Wait(12);
            Dump(sw, "board end");
            Wait(3);
            Dump(sw, "after");
            sw.WriteLine(UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex + " " + PhotonNetwork.connectionState + " " + PhotonNetwork.inRoom + " " + PLobby.MyLoobyState);
            } finally {
            log.WriteLine(sw.ToString().Substring(Math.Max(0, sw.ToString().IndexOf("Region Choosed"))));
            }
        }
    }
}
