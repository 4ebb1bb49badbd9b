using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    /// <summary>
    /// Unity's scenes are assets and are not written as files: this builds scene 0 (the menu) and
    /// scene 1 (the match) with the project's components that the code's Instance, GetComponent and
    /// Find calls need. Everything is built inactive, the inspector's references are filled with
    /// blank placeholders, then the scene wakes as Unity wakes a loaded scene.
    /// </summary>
    public static class Scenes
    {
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Component> built = new List<Component>();

        public static void Build(int index)
        {
            roots.Clear();
            built.Clear();
            if (index == 0) Menu(); else Match();
            foreach (Component c in built) Inspector.Fill(c);
            foreach (GameObject go in roots) go.SetActive(true);
        }

        static void Menu()
        {
            Obj("GameInfo", null, typeof(GameInfo), typeof(LobbyInventory), typeof(Options), typeof(Advertiser), typeof(MyStore),
                typeof(GoldAnalytics), typeof(LevelAnalytics), typeof(MapBrowser));
            Obj("Lobby", "Lobby", typeof(PLobby), typeof(LogIn), typeof(PShop), typeof(PRent));
            Obj("MainPanel", null, typeof(MainPanel));
            Obj("MenuLang", null, typeof(MenuLang));
            Obj("LobbyShop", null, typeof(LobbyShop));
            Obj("DayAward", null, typeof(DayAward));
            Obj("FiberLobby", null, typeof(FiberLobby));
            Obj("LeaderBoard", null, typeof(LeaderBoard));
            Obj("RoomsBrowser", null, typeof(RoomsBrowser));
            Obj("AllRandomRooms", null, typeof(AllRandomRooms));
            Obj("LoadingText", null, typeof(LoadingText), typeof(Text));
            Obj("LogoPanel", null, typeof(LogoPanel));
            Obj("Loading", null, typeof(Loading));
            Obj("LoadingIndicator", null, typeof(Image));
            Obj("AlertPanel", null, typeof(AlertPanel));
        }

        static void Match()
        {
        }

        /// <summary>A root object of the scene, built inactive, with the components in the given order.</summary>
        static GameObject Obj(string name, string tag, params Type[] components)
        {
            var go = new GameObject(name);
            if (tag != null) go.tag = tag;
            go.SetActive(false);
            foreach (Type t in components) built.Add(go.GetComponent(t) ?? go.AddComponent(t));
            roots.Add(go);
            return go;
        }
    }
}
