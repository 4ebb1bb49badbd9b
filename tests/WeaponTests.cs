using System;
using System.IO;
using System.Linq;
using GameHost;
using UnityEngine;
using Xunit;

namespace GameTests
{
    public class WeaponTests : Play
    {
        PhotonPlayer bob;

        /// <summary>Quick game into a room of our own; Bob joins the blue team, we take red; the round starts.</summary>
        void InMatch()
        {
            Wait(13);
            Press("PLobby.ChooseLang", "EN");
            Press("LogIn.LoginToGame");
            Wait(5);
            Press("PLobby.PlayButton");
            Press("PLobby.ChooseRegion", "eu");
            Press("PLobby.ChooseQuickGame");
            Wait(1);
            bob = PhotonCloud.AddRemotePlayer("Bob");
            PhotonCloud.DeliverRpc(Net, bob, "PlayerChooseComand", bob, "Bob", "Contra");
            Press("ChooseComand.ChooseRedComand");
            Wait(18);
        }

        static PhotonView Net => PhotonServer.Instance.GetComponent<PhotonView>();

        [Fact]
        public void Explore()
        {
            var log = new StreamWriter("/tmp/wlog.txt") { AutoFlush = true };
            Console.SetOut(log);
            InMatch();
            log.WriteLine("=== player " + (PlayerControl.Instance != null) + " anim " + (PlayerAnimation.Instance ? PlayerAnimation.Instance.Animation : "-"));
            log.WriteLine(string.Join("\n", Host.Texts()));
            log.WriteLine(string.Join(", ", Host.Panels()));
        }
    }
}
