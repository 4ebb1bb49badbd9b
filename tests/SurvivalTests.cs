using System.Linq;
using GameHost;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace GameTests
{
    /// <summary>The survival stack of the earlier generation in the match scene.</summary>
    public class SurvivalTests : Play
    {
        GameObject player;

        /// <summary>
        /// First start and sign-in, then a quick Builder game (its round starts with one player) on the blue team: the
        /// player stands at (8, 7.5, 0) looking along z, a knife and blue blocks in the hotbar, the creature spawner 4
        /// ahead facing him. The creatures of the spawner's first call, made before he came, go: each test brings its own.
        /// </summary>
        void EnterWorld()
        {
            Wait(13);
            Press("PLobby.ChooseLang", "EN");
            Press("LogIn.LoginToGame");
            Wait(5);
            GameInfo.GameMode = "Builder";
            Press("PLobby.PlayButton");
            Press("PLobby.ChooseRegion", "eu");
            Press("PLobby.ChooseQuickGame");
            Wait(2);
            Press("ChooseComand.ChooseBlueComand");
            Wait(17);
            player = GameObject.FindGameObjectWithTag("Player");
            foreach (Unit unit in Object.FindObjectsOfType<Unit>())
                if (unit.tag == "Creature") Object.Destroy(unit.gameObject);
        }

        /// <summary>The earlier fire button: a blow of the weapon in hand, or the block in hand put down.</summary>
        void Fire()
        {
            Press("CameraEventsSenderOld.GetBlockOrPistolShoot");
            Wait(0.6f);
        }

        /// <summary>Taps the hotbar item.</summary>
        void Take(ushort item)
        {
            Object.FindObjectsOfType<Item>().First(i => i.NumberItem == item).GetComponent<DragHandler>().OnPointerDown(new PointerEventData());
            Wait(1);
        }

        /// <summary>The spawner's call on a seed of the random numbers that brings that creature alone.</summary>
        static T Spawn<T>(int seed) where T : AI
        {
            Random.InitState(seed);
            Object.FindObjectOfType<Spawner>().SpawnCreature();
            return Object.FindObjectOfType<T>();
        }

        /// <summary>A zombie of the spawner's comes to stand before the player, who stabs it twice with the knife.</summary>
        AI_zombie Kill()
        {
            Take(125);
            AI_zombie zombie = Spawn<AI_zombie>(3);
            Wait(2);
            Fire();
            Fire();
            return zombie;
        }

        /// <summary>Looks down by the angle (a drag on the look pad) with the mouse pointer in the middle of the view.</summary>
        void LookDown(float degrees)
        {
            Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2);
            Input.SetAxis("Mouse Y", -degrees / player.GetComponent<vp_FPInputMobile>().MouseLookSensitivity.y);
            EngineHost.Frame();
            Input.SetAxis("Mouse Y", 0);
        }

        static ushort Held(ushort item) => Inventory.Instance.GetQantityItems(item);

        [Fact]
        public void DeerWandersAndFleesWhileZombieAndWolfHuntThePlayer()
        {
            EnterWorld();
            Unit me = player.GetComponent<Unit>();
            Take(125);
            AI_deer deer = Spawn<AI_deer>(4);
            Fire();
            Assert.Equal(me, deer.target);
            Assert.Equal(0.99f, deer.GetComponent<Animator>().GetFloat("Speed"));
            Assert.Equal(50, deer.GetComponent<Unit>().hp);
            // Out of its sight it goes back to wandering.
            Wait(4);
            Assert.Null(deer.target);
            Vector3 from = deer.transform.position;
            Wait(1);
            Assert.True(Vector3.Distance(from, deer.transform.position) > 1);

            AI_zombie zombie = Spawn<AI_zombie>(3);
            Wait(3);
            Assert.Equal(me, zombie.target);
            Assert.True(Vector3.Distance(zombie.transform.position, player.transform.position) < 2);
            Assert.True(zombie.unit.anim.currState.IsName("Attack"));

            AI_wolf wolf = Spawn<AI_wolf>(12);
            Wait(2);
            Assert.Equal(me, wolf.target);
            Assert.True(Inventory.Instance.Life < 100);
            Assert.Equal(((int)Inventory.Instance.Life).ToString("000"), Text("HealthIndicator"));

            // Stabbed to death, the wolf bites no more (the other creatures, the spawner's next call among them, go).
            foreach (Unit unit in Object.FindObjectsOfType<Unit>())
                if (unit.tag == "Creature" && unit.gameObject != wolf.gameObject) Object.Destroy(unit.gameObject);
            for (int i = 0; i < 5 && !wolf.GetComponent<Unit>().isDead; i++) Fire();
            Assert.True(wolf.GetComponent<Unit>().isDead);
            Wait(0.5f);
            float life = Inventory.Instance.Life;
            Wait(2);
            Assert.Equal(life, Inventory.Instance.Life);
        }

        [Fact]
        public void WolfKillsThePlayerWhoRespawnsAndKeepsHisItems()
        {
            EnterWorld();
            Host.Key("Alpha3");
            Assert.Equal(3, ExampleInventory.HeldBlock);
            Assert.Equal(0, Held(124));
            AI_wolf wolf = Spawn<AI_wolf>(12);
            Wait(12);
            Assert.Equal("000", Text("HealthIndicator"));
            Assert.True(Open("DeathPanel"));
            Assert.StartsWith("RESPAWN IN ", Text("DeadTimer"));
            Assert.True(player.GetComponent<Unit>().isDead);
            Assert.False(player.GetComponent<vp_FPController>().enabled);
            Object.Destroy(wolf.gameObject);
            Wait(8);
            Assert.False(Open("DeathPanel"));
            Assert.Equal("100", Text("HealthIndicator"));
            Assert.False(player.GetComponent<Unit>().isDead);
            Assert.Equal(1, Held(124));

            Restart();
            EnterWorld();
            Assert.Equal(1, Held(124));
        }

        [Fact]
        public void CraftNeedsItsIngredientsAndMakesBricksOfAZombiesLoot()
        {
            EnterWorld();
            Press("CraftButton.SelectItemFunction");
            Assert.False(Object.FindObjectOfType<CraftButton>().SelectedButton);
            Press("Craft.CraftSelectedItem");
            Assert.Equal(0, Held(28));

            Kill();
            Press("CraftButton.SelectItemFunction");
            Assert.True(Object.FindObjectOfType<Craft>().UseInvItem.GetComponent<Button>().interactable);
            Press("Craft.CraftSelectedItem");
            Assert.Equal(0, Held(16));
            Assert.Equal(10, Held(28));
            Assert.Contains("Count: 10", Host.Texts());
        }

        [Fact]
        public void EarlierSenderPutsBlocksAndBreaksThemStageByStage()
        {
            EnterWorld();
            LookDown(40);
            Take(28);
            VoxelInfo cell = Engine.PositionToVoxelInfo(player.transform.position + new Vector3(0, 0.5f, 2));
            Assert.Equal(0, cell.GetVoxel());
            Fire();
            Assert.Equal(28, cell.GetVoxel());
            Take(125);
            foreach (int stage in new[] { 29, 30, 31, 0 })
            {
                Fire();
                Assert.Equal(stage, cell.GetVoxel());
            }
        }

        [Fact]
        public void EarlierSenderKillsACreatureWhoseLootPaysOnce()
        {
            EnterWorld();
            Assert.True(Kill() == null);
            Assert.Equal(2, Held(16));
            Fire();
            Assert.Equal(2, Held(16));
        }
    }
}
