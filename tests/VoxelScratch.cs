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
        static PhotonView View => UnityEngine.Object.FindObjectOfType<PhotonView>();
        static string Cell(float x, float y, float z) { var i = Engine.PositionToVoxelInfo(new Vector3(x, y, z)); return i == null ? "null" : i.GetVoxel().ToString(); }
        void Look(float down) { Input.SetAxis("Mouse Y", -down / vp_FPInputMobile.Instance.MouseLookSensitivity.y); EngineHost.Frame(); Input.SetAxis("Mouse Y", 0); EngineHost.Frame(); }
        void Fire() { FireButton.Instance.OnPointerDown(new PointerEventData()); EngineHost.Frame(); FireButton.Instance.OnPointerUp(new PointerEventData()); EngineHost.Frame(); }
        [Fact]
        public void Scratch()
        {
            var sw = new StringWriter(); Host.Out = sw; Console.SetOut(sw);
            try {
            Wait(13);
            Press("PLobby.ChooseLang", "EN");
            Press("LogIn.LoginToGame");
            Wait(5);
            GameInfo.GameMode = "Builder";
            Press("PLobby.PlayButton");
            Press("PLobby.ChooseRegion", "eu");
            Press("PLobby.ChooseQuickGame");
            Wait(2);
            sw.WriteLine("=== in match");
            Press("ChooseComand.ChooseBlueComand");
            Wait(20);
            sw.WriteLine("=== after 20");
            sw.WriteLine(string.Join(", ", Host.Panels()));
            sw.WriteLine("brush " + Brush.Instance.transform.localScale + " " + Brush.Instance.Brushes[0].interactable);
            sw.WriteLine("admin " + PhotonServer.Instance.FindAdminRightsPlayer(PhotonNetwork.player.ID.ToString()));
            sw.WriteLine("empty hand " + PlayerAnimation.Instance?.EmptyHandGO.activeSelf + " sel " + NewInventory.Instance?.SelectedItem + " range " + PlayerControl.Instance.Range);
            Look(45);
            FireButton.Instance.OnPointerDown(new PointerEventData());
            Wait(0.5f);
            Input.SetAxis("Mouse X", 30 / vp_FPInputMobile.Instance.MouseLookSensitivity.x); EngineHost.Frame(); Input.SetAxis("Mouse X", 0); EngineHost.Frame();
            sw.WriteLine("cam " + (Camera.main ? Camera.main.transform.position + " " + Camera.main.transform.forward : "none"));
            FireButton.Instance.OnPointerUp(new PointerEventData()); EngineHost.Frame();
            for (int z = 0; z < 5; z++) { string l = ""; for (int x = 6; x < 12; x++) l += Cell(x, 8, z) + " "; sw.WriteLine(l); }
            sw.WriteLine("q28 " + NewInventory.Instance.GetQantityItems(28));
            Press("NewInventory.SwitchInventoryItem", "125");
            Wait(1);
            sw.WriteLine("hatchet " + PlayerAnimation.Instance.HatchetGO.activeSelf + " empty " + PlayerAnimation.Instance.EmptyHandGO.activeSelf+ " range " + PlayerControl.Instance.Range);
            FireButton.Instance.OnPointerDown(new PointerEventData());
            Wait(0.5f);
            Input.SetAxis("Mouse X", -30 / vp_FPInputMobile.Instance.MouseLookSensitivity.x); EngineHost.Frame(); Input.SetAxis("Mouse X", 0); EngineHost.Frame();
            FireButton.Instance.OnPointerUp(new PointerEventData()); EngineHost.Frame();
            for (int z = 0; z < 5; z++) { string l = ""; for (int x = 6; x < 12; x++) l += Cell(x, 8, z) + "/" + Cell(x, 7, z) + " "; sw.WriteLine(l); }
            } finally { log.WriteLine(sw.ToString().Substring(Math.Max(0, sw.ToString().IndexOf("=== in match")))); }
        }
    }
}
