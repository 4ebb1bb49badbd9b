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
            // The engine spawns the world around itself in Start; its block prefabs are made in Engine.Awake.
            // A match is played on the flat world the maps are built on: a floor of steel (38) up to y 7.5.
            Obj("Engine", "Engine", typeof(Engine));
            GameObject chunk = EngineHost.Prefab("Chunk");
            chunk.AddComponent<Chunk>();
            chunk.AddComponent<FlatTerrainGenerator>();
            Get<Engine>().lChunkObject = chunk;
            // Autosave (and the V key); F and T switch its lights.
            Obj("Debugger", null, typeof(Debugger));
            // The preview of the block in hand, and the brush panel Builder mode shows (hidden by scale).
            Obj("SelectedBlock", "SelectedBlock", typeof(SelectedBlockInst), typeof(MeshRenderer));
            Obj("BrushPanel", null, typeof(Brush)).transform.localScale = Vector3.zero;
            // The survival stack of the earlier generation (SurvivalScene.cs).
            Survival();
        }

        /// <summary>What the world's referenced objects hold.</summary>
        static void WorldParts()
        {
            Part<Debugger>("Flashlight", typeof(Light));
            Part<Debugger>("Torch", typeof(Light));
            Many<Brush>("Brushes", 1, typeof(Button));
        }
    }
}
