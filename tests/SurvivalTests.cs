using System;
using System.Linq;
using GameHost;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace GameTests
{
    public class SurvivalTests : Play
    {
        readonly ITestOutputHelper log;
        public SurvivalTests(ITestOutputHelper log) { this.log = log; }

        /// <summary>First start and sign-in, a quick Builder game (a round starts with one player), a team.</summary>
        void EnterWorld()
        {
            Wait(13);
            Press("PLobby.ChooseLang", "EN");
            Press("LogIn.LoginToGame");
            Wait(5);
            GameInfo.GameMode = "Builder";
            Press("PLobby.PlayButton");
            Press("PLobby.ChooseRegion", "eu");
            Press("PLobby.ChooseQuickGame");
            Wait(2);
            Press("ChooseComand.ChooseRedComand");
            Wait(17);
        }

        static T One<T>(string name) where T : Component => UnityEngine.Object.FindObjectsOfType<T>().First(c => c.name == name);

        [Fact]
        public void Explore()
        {
            var sw = new System.IO.StringWriter();
            Host.Out = sw;
            Console.SetOut(sw);
            try
            {
                EnterWorld();
                Wait(6);
                foreach (string t in Host.Texts()) sw.WriteLine(t);
                sw.WriteLine(string.Join(", ", Host.Panels()));
                GameObject player = GameObject.FindGameObjectWithTag("Player");
                sw.WriteLine("player " + (player ? player.transform.position + " fwd " + player.transform.forward : "none"));
                foreach (Item it in UnityEngine.Object.FindObjectsOfType<Item>()) sw.WriteLine("item " + it.NumberItem + " x" + it.QuantityOfItem + " in " + it.transform.parent.name);
                Press("DragHandler#2.OnPointerDown");
                Wait(1);
                Unit deer = One<Unit>("Deer");
                deer.transform.position = player.transform.position + player.transform.forward * 2;
                sw.WriteLine("anim " + PlayerAnimation.Instance.Animation + " dmg " + PlayerControl.Instance.Damage + " range " + PlayerControl.Instance.Range + " ammo " + PlayerControl.Instance.Ammo);
                for (int i = 0; i < 8; i++)
                {
                    deer.transform.position = player.transform.position + player.transform.forward * 2;
                    Press("CameraEventsSenderOld.GetBlockOrPistolShoot");
                    Wait(0.5f);
                    sw.WriteLine("deer hp " + deer.hp + " life " + deer.Life + " target " + deer.GetComponent<AI_deer>().target + " speed " + deer.GetComponent<Animator>().GetFloat("Speed") + " dead " + !deer.GetComponent<AI_deer>().enabled);
                }
                sw.WriteLine("dirt " + Inventory.Instance.GetQantityItems(1));
                foreach (string t in Host.Texts()) sw.WriteLine(t);
                sw.WriteLine(string.Join(", ", Host.Panels()));
            }
            finally
            {
                log.WriteLine(sw.ToString().Substring(Math.Max(0, sw.ToString().IndexOf("Region Choosed"))));
            }
        }
    }
}
