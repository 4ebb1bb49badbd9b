using System;
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    public static partial class Scenes
    {
        /// <summary>Scene 0: the menu.</summary>
        static void Menu()
        {
            // The splash wakes before GameInfo: a GameInfo that is already there means the logo was shown.
            Obj("LogoPanel", null, typeof(LogoPanel));
            Obj("GameInfo", null, typeof(GameInfo), typeof(vp_MPConnection));
            Obj("Services", null, typeof(LobbyInventory), typeof(Advertiser), typeof(MyStore), typeof(GoldAnalytics), typeof(LevelAnalytics));
            Obj("Options", null, typeof(Options));
            Obj("MapBrowser", null, typeof(MapBrowser));
            Obj("Lobby", "Lobby", typeof(PLobby), typeof(LogIn), typeof(PRent));
            // PShop keeps its object across loads (DontDestroyOnLoad), so it has one of its own.
            Obj("PShop", null, typeof(PShop));
            Obj("MainPanel", null, typeof(MainPanel));
            Obj("MenuLang", null, typeof(MenuLang));
            Obj("LobbyShop", null, typeof(LobbyShop));
            Obj("DayAwardWindow/DayAward", null, typeof(DayAward));
            Obj("FiberLobby", null, typeof(FiberLobby));
            Obj("LeaderBoard", null, typeof(LeaderBoard));
            Obj("RoomsBrowser", null, typeof(RoomsBrowser));
            Obj("AllRandomRooms", null, typeof(AllRandomRooms));
            // The results of the match just played, shown on the way back to the lobby.
            Obj("GameProgress", null, typeof(GameProgress));
            Obj("LoadingText", null, typeof(LoadingText), typeof(Text));
            Obj("Loading", null, typeof(Loading));
            Obj("LoadingIndicator", null, typeof(Image));
            Obj("AlertPanel", null, typeof(AlertPanel), typeof(Image));
            Fill();
            // The account forms: each input field sits on its panel; the error window shows its message.
            LogIn login = Get<LogIn>();
            On(login.FirstLoginPanel, login.FirstLoginUsername);
            On(login.SignInPanel, login.SignInUsername, login.SignInPassword);
            On(login.SignUpPanel, login.SignUpUsername, login.SignUpPassword);
            On(login.AccountInfoWindow, login.AccountInfoLogin, login.AccountInfoUsername, login.AccountInfoPassw);
            Part<PLobby>("ErrorPanel", typeof(Text));
            ShopParts();
            RoomsParts();
        }

        static void On(GameObject panel, params Component[] parts)
        {
            foreach (Component c in parts) c.transform.SetParent(panel.transform, false);
        }
    }
}
