using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace GameHost
{
    public static partial class Scenes
    {
        /// <summary>
        /// Scene 1's survival stack, the earlier generation still in the code: the survival inventory, crafting and
        /// number-key block choice on the Engine object with their HUD (found by name); the creature spawner with its
        /// creatures and the flying guns.
        /// </summary>
        static void Survival()
        {
            GameObject engine = Get<Engine>().gameObject;
            foreach (Type t in new[] { typeof(Inventory), typeof(Craft), typeof(ConnectionInitializer), typeof(ExampleInventory) })
                built.Add(engine.AddComponent(t));

            // The survival HUD; Inventory.Start hides all but the health and gold texts.
            Inventory inventory = Get<Inventory>();
            inventory.HealthIndicator = Obj("HealthIndicator", null, typeof(Text)).GetComponent<Text>();
            inventory.DeathPanel = Obj("DeathPanel", null);
            inventory.DeadTimerText = Obj("DeathPanel/DeadTimer", null, typeof(Text)).GetComponent<Text>();
            inventory.RedPanel = Obj("RedPanel", null, typeof(Image));
            inventory.ComandWinPanel = Obj("ComandWinPanel", null);
            inventory.TimerGO = Obj("Timer", "Time");
            inventory.TeamPanelGO = Obj("TeamPanel", null);
            inventory.EndGamePanel = Obj("EndGamePanel", null);
            inventory.LostConnectionPanel = Obj("LostConnection", null);
            inventory.GoldRevenue = Obj("GoldRevenue", null);
            Obj("NumGoldText", null, typeof(Text));
            // The craft panel: one recipe, ten blue bricks (28, the block the survival inventory builds with) from
            // two sand (16, a zombie's loot); the use button crafts what is chosen.
            Craft craft = Get<Craft>();
            craft.UseInvItem = Obj("UseInvItem", null, typeof(Button), typeof(Image));
            craft.CraftPannel = Obj("CraftPanel", null, typeof(Image));
            CraftButton bricks = Obj("CraftPanel/BlueBriks", null, typeof(CraftButton), typeof(Button), typeof(Image)).GetComponent<CraftButton>();
            bricks.CraftItem = 28;
            bricks.CraftQuantity = 10;
            bricks.NeedItems = new ushort[] { 16 };
            bricks.NeedQuantities = new ushort[] { 2 };

            // The creatures the code has AI for (the others are the inspector's blanks). Loot: a deer gives dirt, a wolf
            // stone, a zombie sand. The spawner stands on the floor 4 in front of the blue team's spawn point, facing it;
            // the red one is within a zombie's sight from there too.
            Spawner spawner = Obj("Spawner", null, typeof(Spawner)).GetComponent<Spawner>();
            spawner.transform.position = new Vector3(8, 7.5f, 4);
            spawner.transform.rotation = Quaternion.Euler(0, 180, 0);
            spawner.Deer = Creature("Deer", Unit.UnitType.Deer, typeof(AI_deer), 6, 1, 5);
            spawner.Deer.GetComponent<AI>().viewRange = 20;
            spawner.Wolf = Creature("Wolf", Unit.UnitType.Wolf, typeof(AI_wolf), 8, 11, 3);
            spawner.Wolf.GetComponent<AI>().viewRange = 30;
            // What the wolf sees: a trigger around it, tested against its field of view.
            SphereCollider sight = spawner.Wolf.AddComponent<SphereCollider>();
            sight.isTrigger = true;
            sight.radius = 5;
            spawner.Zombie = Creature("Zombie", Unit.UnitType.Zombie, typeof(AI_zombie), 4, 16, 2);
            AI_zombie zombie = spawner.Zombie.GetComponent<AI_zombie>();
            zombie.viewRange = 20;
            zombie.attackDistance = 2;
            zombie.attackDamage = 10;
            zombie.rotationSpeed = 120;
            zombie.searchDelta = 0.5f;
            Obj("SpawnerGuns", null, typeof(SpawnerGuns)).transform.position = new Vector3(40, 20, 0);
        }

        /// <summary>
        /// A creature prefab: moved by its FPSInputController and CharacterMotor, its body a CharacterController (1.8
        /// high, pivot at the feet) and a corpse box enabled on death; children as Unit expects: the model, the hit and
        /// death particles, the dust.
        /// </summary>
        static GameObject Creature(string name, Unit.UnitType type, Type ai, float speed, ushort loot, ushort quantity)
        {
            GameObject go = EngineHost.Prefab(name);
            go.tag = "Creature";
            foreach (var (part, component) in new[] { ("Model", typeof(SkinnedMeshRenderer)), ("BeatPS", typeof(ParticleSystem)),
                ("DeathPS", typeof(ParticleSystem)), ("Dust", typeof(Transform)) })
            {
                var child = new GameObject(part);
                child.transform.SetParent(go.transform, false);
                if (child.GetComponent(component) == null) child.AddComponent(component);
            }
            foreach (Type t in new[] { typeof(CharacterController), typeof(CharacterMotor), typeof(FPSInputController), typeof(Animator),
                typeof(AnimationController), typeof(Unit), ai, typeof(BoxCollider) })
                go.AddComponent(t);
            CharacterController body = go.GetComponent<CharacterController>();
            body.center = new Vector3(0, 0.9f, 0);
            body.height = 1.8f;
            BoxCollider corpse = go.GetComponent<BoxCollider>();
            corpse.center = new Vector3(0, 0.5f, 0);
            corpse.enabled = false;
            go.GetComponent<CharacterMotor>().maxForwardSpeed = speed;
            Unit unit = go.GetComponent<Unit>();
            unit.type = type;
            unit.Life = unit.maxHp;
            unit.ResourceAdd = loot;
            unit.ResourceAddQuant = quantity;
            return go;
        }

        /// <summary>
        /// The local player carries what the survival code finds on it: a Unit (a player, for zombies and wolves), the
        /// earlier weapon view and block-event sender (listed before the current sender, whose block preview has the
        /// last word each frame), and the camera's animator (death, reborn, jump).
        /// </summary>
        static void SurvivalParts()
        {
            GameObject player = Get<SpawnDirector>().PlayerPrefab;
            Object.DestroyImmediate(player.GetComponent<CameraEventsSender>());
            player.AddComponent<Unit>().type = Unit.UnitType.Player;
            foreach (Type t in new[] { typeof(PlayerAnim), typeof(CameraEventsSenderOld), typeof(CameraEventsSender) })
                Inspector.Fill(player.AddComponent(t), x => null);
            player.GetComponent<CameraEventsSenderOld>().Range = 5;
            player.GetComponentInChildren<Camera>(true).gameObject.AddComponent<Animator>();
        }
    }
}
