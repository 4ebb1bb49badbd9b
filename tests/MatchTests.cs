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

        static System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        static void Dump(System.IO.StringWriter sw, string title)
        {
            sw.WriteLine("== " + title + " " + clock.ElapsedMilliseconds + "ms t=" + Time.time);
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
            Wait(13);
            Press("PLobby.ChooseLang", "EN");
            Press("LogIn.LoginToGame");
            Wait(5);
            RoomOptions o = new RoomOptions { MaxPlayers = 10, CustomRoomPropertiesForLobby = new[] { "type", "map", "Pass", "NoRotation", "MasterID" } };
            o.CustomRoomProperties = new ExitGames.Client.Photon.Hashtable { { "type", "TDM" }, { "map", "Oman" }, { "Pass", "" }, { "NoRotation", false }, { "MasterID", "Bob" } };
            Room room = PhotonCloud.CreateRemoteRoom("Bob 1", o, "Bob");
            PhotonPlayer bob = room.Players[0];
            Press("PLobby.PlayButton");
            Press("PLobby.ChooseRegion", "eu");
            Press("PLobby.ChooseQuickGame");
            Wait(2);
            Dump(sw, "joined");
            sw.WriteLine(string.Join("\n", PhotonCloud.SentRpcs.Select(r => r.ToString() + " " + string.Join(",", r.Args))));
            From(bob, "LobbyNameCommand", "1", "Bob", "Terror", false);
            Wait(4);
            Dump(sw, "listed");
            Press("ChooseComand.ChooseBlueComand");
            Wait(17);
            Dump(sw, "asked");
            sw.WriteLine(string.Join("\n", PhotonCloud.SentRpcs.Select(r => r.ToString() + " " + string.Join(",", r.Args))));
            From(bob, "SpawnNewPlayer", "Terror", "TDM", "Oman");
            From(bob, "SetTime", 0, 2);
            Wait(1);
            Dump(sw, "spawned");
            Wait(3);
            Dump(sw, "end");
            } finally {
            log.WriteLine(sw.ToString().Substring(Math.Max(0, sw.ToString().IndexOf("Region Choosed"))));
            }
        }
    }
}
