/*
 * Checks blocks and worlds inside a match through the game host. EnterMatch signs a new account in
 * and starts a quick game of a mode. Spawn then joins the blue team, first adding a remote player
 * on the other team outside Builder, and waits for the player to stand on the floor. Look feeds
 * one frame of look-pad axis divided by the input sensitivity, so its arguments are degrees, while
 * Tap and Drag press the fire button. Block reads the voxel id at a world position, where 0 means
 * empty, and PhotonCloud both delivers remote players' RPCs and records the client's own in
 * SentRpcs.
 */
using System;
using System.Linq;
using GameHost;
using UnityEngine;
using Xunit;

namespace GameTests
{
    /// <summary>The blocks and the world of a match: the player spawns on the flat floor (steel, top at y 7.5) at (8, 7.5, 0), facing +z.</summary>
    public class VoxelTests : Play
    {
        static PhotonView View => UnityEngine.Object.FindObjectOfType<PhotonView>();

        static int Block(float x, float y, float z) => Engine.PositionToVoxelInfo(new Vector3(x, y, z)).GetVoxel();

        /// <summary>First start, sign-in, then a quick game of the mode.</summary>
        void EnterMatch(string mode)
        {
            Wait(13);
            Press("PLobby.ChooseLang", "EN");
            Press("LogIn.LoginToGame");
            Wait(5);
            GameInfo.GameMode = mode;
            Press("PLobby.PlayButton");
            Press("PLobby.ChooseRegion", "eu");
            Press("PLobby.ChooseQuickGame");
            Wait(2);
        }

        /// <summary>Into a room of our own on the blue team; outside Builder another player takes the red team so the round starts.</summary>
        void Spawn(string mode)
        {
            EnterMatch(mode);
            if (mode != "Builder")
            {
                // The added player picks the other team through the same RPC a real client sends.
                PhotonPlayer bob = PhotonCloud.AddRemotePlayer("Bob");
                PhotonCloud.DeliverRpc(View, bob, "PlayerChooseComand", bob, "Bob", "Terror");
            }
            Press("ChooseComand.ChooseBlueComand");
            Wait(20);
        }

        /// <summary>Turns the view by a drag on the screen (degrees right and down).</summary>
        static void Look(float right, float down)
        {
            Vector2 s = vp_FPInputMobile.Instance.MouseLookSensitivity;
            // Dividing by the sensitivity turns degrees into axis units; y is negated so that a
            // positive down lowers the view.
            Input.SetAxis("Mouse X", right / s.x);
            Input.SetAxis("Mouse Y", -down / s.y);
            EngineHost.Frame();
            // The axes are zeroed and a second frame is run so the turn is applied only once.
            Input.SetAxis("Mouse X", 0);
            Input.SetAxis("Mouse Y", 0);
            EngineHost.Frame();
        }

        void Tap()
        {
            Press("FireButton.OnPointerDown");
            Press("FireButton.OnPointerUp");
        }

        /// <summary>Holds the fire button while the view turns right: Builder's area tool.</summary>
        void Drag(float right)
        {
            Press("FireButton.OnPointerDown");
            // Half a second of holding the button comes before the turn so the press counts as a
            // hold for the area tool.
            Wait(0.5f);
            Look(right, 0);
            Press("FireButton.OnPointerUp");
        }

        [Fact]
        public void ABlockFromTheInventoryIsPlacedThenBrokenByWeaponClass()
        {
            Spawn("TDM");
            // Outside Builder, the brush panel is hidden at zero scale.
            Assert.Equal(Vector3.zero, Brush.Instance.transform.localScale);
            Press("NewInventory.SwitchInventoryItem", "28");
            Wait(1);
            Look(0, 45);
            Assert.Equal(28, NewInventory.Instance.SelectedItem);
            // The blue block in hand wears block 28's tile of the atlas (its row + 2).
            Vector2 tile = Engine.Instance.lBlocks[28].GetComponent<Voxel>().VTexture[0];
            // The hand block's texture offset is the tile's atlas coordinates times TextureUnit,
            // with its row moved by 2.
            Assert.Equal(new Vector2(tile.x * Engine.TextureUnit, (tile.y + 2) * Engine.TextureUnit), PlayerAnimation.Instance.BlockBlue.GetComponent<SkinnedMeshRenderer>().material.GetTextureOffset("_MainTex"));
            // Looking 45 degrees down from (8, 7.5, 0) selects the floor cell at (8, 7, 2).
            Assert.Equal(new Vector3(8, 7, 2), SelectedBlockInst.Instance.transform.position);

            Tap();
            // The block goes on the top face of the selected cell, one above at (8, 8, 2), and the
            // stock drops from 100 to 99.
            Assert.Equal(28, Block(8, 8, 2));
            Assert.Equal(99, NewInventory.Instance.GetQantityItems(28));
            Assert.Contains("Count: 99", Host.Texts());

            // A rifle leaves a team block whole; the hatchet takes it down one stage a hit.
            Press("NewInventory.SwitchInventoryItem", "126");
            Wait(1);
            Tap();
            Assert.Equal(28, Block(8, 8, 2));
            Press("NewInventory.SwitchInventoryItem", "125");
            // Each hatchet hit moves the block one stage: 28 to 29, 30, 31, then 0, which is
            // empty.
            foreach (int stage in new[] { 29, 30, 31, 0 })
            {
                Wait(1);
                Tap();
                Assert.Equal(stage, Block(8, 8, 2));
            }
        }

        [Fact]
        public void BuilderFillsAndClearsAnAreaAtNoCost()
        {
            Spawn("Builder");
            // Builder shows the brush panel with every brush usable.
            Assert.Equal(Vector3.one, Brush.Instance.transform.localScale);
            Assert.True(Brush.Instance.Brushes.All(b => b.interactable));
            Look(0, 30);
            Drag(30);
            // Dragging 30 degrees right fills a 2 by 2 area, and the stock stays at 100.
            Assert.Equal(new[] { 28, 28, 28, 28 }, new[] { Block(8, 8, 2), Block(9, 8, 2), Block(8, 8, 3), Block(9, 8, 3) });
            Assert.Equal(100, NewInventory.Instance.GetQantityItems(28));

            Press("NewInventory.SwitchInventoryItem", "125");
            Wait(1);
            Drag(-30);
            // Dragging back 30 degrees left with the hatchet clears the two cells at z 2 only.
            Assert.Equal(new[] { 0, 0, 28, 28 }, new[] { Block(8, 8, 2), Block(9, 8, 2), Block(8, 8, 3), Block(9, 8, 3) });
        }

        [Fact]
        public void PlacingIsRefusedNearTheEyesAndTheLastBlockEmptiesTheHand()
        {
            Spawn("TDM");
            Press("NewInventory.SwitchInventoryItem", "28");
            Wait(1);
            // Looking 60 degrees down aims at the cell at z 1, too near the eyes, so nothing is
            // placed and nothing is spent.
            Look(0, 60);
            Tap();
            Assert.Equal(0, Block(8, 8, 1));
            Assert.Equal(100, NewInventory.Instance.GetQantityItems(28));

            // Leaves one block in hand: 100 - 99 = 1.
            NewInventory.Instance.ReduceInventoryItem(28, 99);
            Wait(1);
            // Going from 60 to 45 degrees down aims at (8, 7, 2) again.
            Look(0, -15);
            Tap();
            Assert.Equal(28, Block(8, 8, 2));
            Assert.Equal(0, NewInventory.Instance.GetQantityItems(28));
            Assert.False(PlayerAnimation.Instance.EmptyHandGO.activeSelf);
            Wait(1);
            // At 30 degrees down the aim reaches z 3, but with no blocks left nothing is placed.
            Look(0, -15);
            Tap();
            Assert.Equal(0, Block(8, 8, 3));
        }

        [Fact]
        public void AJoiningPlayerGetsTheMastersWorldAndEditsReachEveryPlayer()
        {
            Spawn("Builder");
            Look(0, 45);
            Tap();
            Assert.Equal(28, Block(8, 8, 2));
            // The placement goes out as a PlaceBlock RPC that ends with block id 28.
            Assert.Equal(new object[] { 8, 8, 2, 0, 0, 0, 28 }, PhotonCloud.SentRpcs.Last(r => r.Method == "PlaceBlock").Args);
            PhotonPlayer bob = PhotonCloud.AddRemotePlayer("Bob");
            // A remote DestroyBlock clears a floor cell locally.
            PhotonCloud.DeliverRpc(View, bob, "DestroyBlock", 8, 7, 5, 0, 0, 0, 0);
            Assert.Equal(0, Block(8, 7, 5));
            // A remote request for voxel data is answered with ReceiveVoxelData sent to that
            // player, and the answer is kept for the next start.
            PhotonCloud.DeliverRpc(View, bob, "SendVoxelData", bob, 0, 0, 0);
            Wait(0.1f);
            PhotonRpcRecord answer = PhotonCloud.SentRpcs.Last(r => r.Method == "ReceiveVoxelData");
            Assert.Equal(bob, answer.ToPlayer);

            // Next start: the player joins a room another player made; the world comes from its master.
            Restart();
            Host.RemoteRoom("Alice 100", "Builder", "Dusty", "", 10, "Alice");
            // After the restart, the player joins a room another player made, so it is not master
            // and asks the master for voxel data; until the answer arrives, the floor cell is
            // empty.
            EnterMatch("Builder");
            Assert.False(PhotonNetwork.isMasterClient);
            Assert.Contains(PhotonCloud.SentRpcs, r => r.Method == "SendVoxelData" && r.Target == PhotonTargets.MasterClient && r.Args.Skip(1).SequenceEqual(new object[] { 0, 0, 0 }));
            Assert.Equal(0, Block(8, 7, 0));
            PhotonCloud.DeliverRpc(View, PhotonNetwork.otherPlayers[0], "ReceiveVoxelData", answer.Args);
            // Delivering the kept answer rebuilds that world: floor 38, the placed block and the
            // cleared cell, counted as one data reception.
            Assert.Equal(new[] { 38, 28, 0 }, new[] { Block(8, 7, 0), Block(8, 8, 2), Block(8, 7, 5) });
            Assert.Equal(1, ChunkManager.DataReceivedCount);
        }

        [Fact]
        public void TheWorldIsSavedAndTheNextStartReadsItBack()
        {
            Spawn("Builder");
            Look(0, 30);
            Tap();
            // Placing at 30 degrees down puts the block at (8, 8, 3); waiting 61 seconds before
            // the restart lets the timed save run.
            Wait(61);
            Restart();
            Spawn("Builder");
            Assert.Equal(28, Block(8, 8, 3));
            Look(0, 45);
            Tap();
            // Pressing V before the next restart keeps the second block too, without the 61-second
            // wait.
            Host.Key("V");
            Restart();
            EnterMatch("Builder");
            Assert.Equal(new[] { 28, 28 }, new[] { Block(8, 8, 2), Block(8, 8, 3) });
        }

        [Fact]
        public void EachTerrainGeneratorFillsTheChunksOfItsPrefab()
        {
            EnterMatch("Builder");
            // The match world is block 38 from deep down up to y 7, with air above it.
            Assert.Equal(new[] { 38, 38, 0 }, new[] { Block(0, -10, 0), Block(0, 7, 0), Block(0, 8, 0) });
            // Each generator is paired with the block it puts at (0, -10, 0).
            foreach ((Type generator, int ground) in new[] { (typeof(CaveTerrainGenerator), 16), (typeof(ExampleTerrainGenerator), 1) })
            {
                GameObject chunk = EngineHost.Prefab("Chunk");
                chunk.AddComponent<Chunk>();
                chunk.AddComponent(generator);
                // An engine with that chunk prefab, as the world scene has it, spawns its world when it starts.
                new GameObject("Engine").AddComponent<Engine>().lChunkObject = chunk;
                // One frame runs the new engine's start, after which Block at y -10 reads that
                // generator's ground.
                EngineHost.Frame();
                Assert.Equal(ground, Block(0, -10, 0));
            }
        }
    }
}
