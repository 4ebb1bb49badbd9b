using System;
using System.IO;
using System.Linq;
using GameHost;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;
using Xunit.Abstractions;

namespace GameTests
{
    public class VoxelScratch : Play
    {
        readonly ITestOutputHelper log;
        public VoxelScratch(ITestOutputHelper log) { this.log = log; }
        [Fact]
        public void Scratch()
        {
            var w = System.Diagnostics.Stopwatch.StartNew();
            Wait(13);
            Press("PLobby.ChooseLang", "EN");
            Press("LogIn.LoginToGame");
            Wait(5);
            log.WriteLine("menu " + w.ElapsedMilliseconds); w.Restart();
            GameInfo.GameMode = "Builder";
            Press("PLobby.PlayButton");
            Press("PLobby.ChooseRegion", "eu");
            Press("PLobby.ChooseQuickGame");
            Wait(2);
            log.WriteLine("enter " + w.ElapsedMilliseconds); w.Restart();
            Wait(10);
            log.WriteLine("10s unspawned " + w.ElapsedMilliseconds); w.Restart();
            Press("ChooseComand.ChooseBlueComand");
            Wait(20);
            log.WriteLine("spawn " + w.ElapsedMilliseconds); w.Restart();
            Wait(10);
            log.WriteLine("10s spawned " + w.ElapsedMilliseconds); w.Restart();
            log.WriteLine("objects " + UnityEngine.Object.FindObjectsOfType<Transform>().Length);
            foreach (var mb in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
                foreach (string n in new[] { "Update", "LateUpdate", "FixedUpdate" })
                {
                    var m = mb.GetType().GetMethods(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic).FirstOrDefault(x => x.Name == n);
                    if (m == null || m.GetParameters().Length > 0) continue;
                    w.Restart();
                    try { for (int i = 0; i < 30; i++) m.Invoke(mb, null); } catch (Exception e) { }
                    if (w.ElapsedMilliseconds > 5) log.WriteLine(mb.GetType().Name + "." + n + " " + w.ElapsedMilliseconds);
                }
            w.Restart(); for (int i = 0; i < 30; i++) EngineHost.Frame(); log.WriteLine("30 frames " + w.ElapsedMilliseconds);
            foreach (var z in UnityEngine.Object.FindObjectsOfType<AI_zombie>()) { log.WriteLine("zombie on " + z.gameObject.name); z.enabled = false; }
            w.Restart(); for (int i = 0; i < 30; i++) EngineHost.Frame(); log.WriteLine("30 frames " + w.ElapsedMilliseconds);
        }
    }
}
