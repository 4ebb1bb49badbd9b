using System;
using System.Linq;
using GameHost;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace GameTests
{
    public class ShopTests : Play
    {
        public ShopTests()
        {
            Wait(13);
            Press("PLobby.ChooseLang", "EN");
            Press("LogIn.LoginToGame");
            Wait(10);
        }

        [Fact]
        public void Scratch()
        {
            Press("LobbyShop.OpenShopButton");
            Press("LobbyShop.ShowPrimaryWeapoons");
        }
    }
}
