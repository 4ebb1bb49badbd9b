using System;
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    public static partial class Scenes
    {
        /// <summary>Scene 0's shop and rewards: what their referenced objects hold.</summary>
        static void ShopParts()
        {
            Part<LobbyShop>("RewarderVideoAvalCoin", typeof(Button), typeof(Animator));
        }
    }
}
