using System;
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    public static partial class Scenes
    {
        /// <summary>Scene 0's room browser and quick game: what their referenced objects hold.</summary>
        static void RoomsParts()
        {
        }
    }
}
