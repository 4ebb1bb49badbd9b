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

        [Fact]
        public void Explore()
        {
            var sw = new System.IO.StringWriter();
            Host.Out = sw;
            Console.SetOut(sw);
            EnterMatch();
            PhotonPlayer bob = PhotonCloud.AddRemotePlayer("Bob");
            From(bob, "PlayerChooseComand", bob, "Bob", "Terror");
            Press("ChooseComand.ChooseBlueComand");
            Wait(18);
            foreach (string t in Host.Texts()) sw.WriteLine(t);
            sw.WriteLine(string.Join(", ", Host.Panels()));
            log.WriteLine(sw.ToString().Substring(Math.Max(0, sw.ToString().IndexOf("Region Choosed"))));
        }
    }
}
