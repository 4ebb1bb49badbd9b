using System;
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    public static partial class Scenes
    {
        /// <summary>Scene 1: the match.</summary>
        static void Match()
        {
            World();
            Fill();
            WorldParts();
        }
    }
}
