using System;
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    public static partial class Scenes
    {
        /// <summary>Scene 1's voxel world: the engine object and its prefabs.</summary>
        static void World()
        {
        }

        /// <summary>What the world's referenced objects hold.</summary>
        static void WorldParts()
        {
        }
    }
}
