using System.Linq;
using GameHost;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace GameTests
{
    /// <summary>The survival stack of the earlier generation in the match scene, and the earlier lobby.</summary>
    public class SurvivalTests : Play
    {
        GameObject player;

        /// <summary>
        /// First start and sign-in, then a quick Builder game (its round starts with one player) on the red team: the
        /// player stands at (-8, 7.5, 0) looking along z, a knife and red blocks in the hotbar.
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
            Press("ChooseComand.ChooseRedComand");
            Wait(17);
            player = GameObject.FindGameObjectWithTag("Player");
            Random.InitState(1);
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

        /// <summary>A creature of the spawner's comes to stand that far in front of the player, facing him.</summary>
        T Meet<T>(string name, float distance) where T : Component
        {
            GameObject prefab = (GameObject)typeof(Spawner).GetField(name).GetValue(Object.FindObjectOfType<Spawner>());
            return Object.Instantiate(prefab, player.transform.position + player.transform.forward * distance,
                Quaternion.LookRotation(-player.transform.forward)).GetComponent<T>();
        }

        /// <summary>The creature comes back to stand that far in front of the player.</summary>
        void Again(Component creature, float distance)
        {
            creature.transform.position = player.transform.position + player.transform.forward * distance;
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
        public void DeerWandersFleesAndDiesWhileZombieAndWolfHuntThePlayer()
        {
            EnterWorld();
            Unit me = player.GetComponent<Unit>();
            AI_deer deer = Meet<AI_deer>("Deer", 20);
            Vector3 from = deer.transform.position;
            Wait(2);
            Assert.True(Vector3.Distance(from, deer.transform.position) > 1);

            Take(125);
            Again(deer, 2);
            Fire();
            Assert.Equal(me, deer.target);
            Assert.Equal(0.99f, deer.GetComponent<Animator>().GetFloat("Speed"));
            Assert.Equal(50, deer.GetComponent<Unit>().hp);
            Again(deer, 2);
            Fire();
            Assert.False(deer.enabled);
            Assert.Null(deer.GetComponent<FPSInputController>());
            Assert.NotNull(deer.GetComponent<Rigidbody>());
            Assert.Equal(5, Held(1));

            AI_zombie zombie = Meet<AI_zombie>("Zombie", 10);
            Wait(3);
            Assert.Equal(me, zombie.target);
            Assert.True(Vector3.Distance(zombie.transform.position, player.transform.position) < 2);
            Assert.True(zombie.unit.anim.currState.IsName("Attack"));

            AI_wolf wolf = Meet<AI_wolf>("Wolf", 4);
            Wait(2);
            Assert.Equal(me, wolf.target);
            Assert.True(Inventory.Instance.Life < 100);
            Assert.Equal(((int)Inventory.Instance.Life).ToString("000"), Text("HealthIndicator"));
        }

        [Fact]
        public void SurvivalInventoryCraftsDiesRespawnsAndKeepsItsItems()
        {
            EnterWorld();
            Take(125);
            AI_deer deer = Meet<AI_deer>("Deer", 2);
            Fire();
            Again(deer, 2);
            Fire();
            Assert.False(Object.FindObjectOfType<Craft>().UseInvItem.GetComponent<Button>().interactable);
            Press("CraftButton.SelectItemFunction");
            Assert.True(Object.FindObjectOfType<Craft>().UseInvItem.GetComponent<Button>().interactable);
            Press("Craft.CraftSelectedItem");
            Assert.Equal(0, Held(1));
            Assert.Equal(10, Held(28));
            Assert.Contains("Count: 10", Host.Texts());
            Host.Key("Alpha3");
            Assert.Equal(3, ExampleInventory.HeldBlock);

            AI_wolf wolf = Meet<AI_wolf>("Wolf", 4);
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
            Assert.Equal(10, Held(28));
            Assert.Equal(1, Held(124));
        }

        [Fact]
        public void EarlierSenderPutsBlocksAndBreaksThemStageByStage()
        {
            EnterWorld();
            LookDown(40);
            Take(33);
            VoxelInfo cell = Engine.PositionToVoxelInfo(player.transform.position + new Vector3(0, 0.5f, 2));
            Assert.Equal(0, cell.GetVoxel());
            Fire();
            Assert.Equal(33, cell.GetVoxel());
            Take(125);
            foreach (int stage in new[] { 34, 35, 36, 0 })
            {
                Fire();
                Assert.Equal(stage, cell.GetVoxel());
            }
        }

        [Fact]
        public void EarlierLobbyFindsNoServerAndShowsItsConnectionError()
        {
            Scenes.EarlierLobby();
            Assert.True(Lobby.Instance.LoadingText.activeSelf);
            Wait(1);
            Assert.True(Open("ErrorPanel"));
            Assert.Equal("Error connection", Text("Message"));
            Assert.False(Open("ConnectingPanel"));
            Press("Lobby.CloseErrorWindow");
            Assert.False(Open("ErrorPanel"));
            Assert.False(Network.isClient);
        }

        [Fact]
        public void NoCraftWithoutIngredientsAndAKillPaysOnce()
        {
            EnterWorld();
            Press("CraftButton.SelectItemFunction");
            Assert.False(Object.FindObjectOfType<CraftButton>().SelectedButton);
            Press("Craft.CraftSelectedItem");
            Assert.Equal(0, Held(28));

            Take(125);
            AI_zombie zombie = Meet<AI_zombie>("Zombie", 2);
            Fire();
            Fire();
            Assert.True(zombie == null);
            Assert.Equal(2, Held(16));
            Fire();
            Assert.Equal(2, Held(16));
        }
    }
}
