using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace GameHost
{
    public static partial class Scenes
    {
        /// <summary>Scene 1: the match.</summary>
        static void Match()
        {
            World();
            // PhotonServer sends to PhotonClient's handlers and back: both answer on one PhotonView.
            Obj("Network", null, typeof(PhotonView), typeof(PhotonServer), typeof(PhotonClient));

            // The round: spawns, round wins (built before the counters, which ask for them), team counters.
            Obj("SpawnDirector", null, typeof(SpawnDirector));
            Obj("TeamWin", null, typeof(TeamWin));
            Obj("TeamRespawn", null, typeof(TeamRespawn));

            // The end of the match on its own canvas (the HUD's goes off screen then): the board (LeedBoard,
            // rows under child 0's child 0), the winner, the loading into the next room. It wakes before
            // GameUI hides it, so it is ready when the match ends.
            Obj("EndGameCanvas", null, typeof(Canvas));
            Obj("EndGameCanvas/EndGamePanelGO", null, typeof(LeedBoard), typeof(AudioSource));
            Obj("EndGameCanvas/EndGamePanelGO/Board/Rows", null);
            Obj("EndGameCanvas/EndGamePanelGO/TimerCountDownText", null, typeof(Text));
            Obj("EndGameCanvas/EndGamePanelGO/GoldRev/Coins", null, typeof(Text));
            Obj("EndGameCanvas/EndGamePanelGO/LoadingEndGame", null, typeof(Text), typeof(LoadingText));
            Obj("EndGameCanvas/CommandWinPanelGO/WinText", null, typeof(Text));

            // The HUD canvas with GameUI's panels: the clock (Timer, texts at children 1 and 2), the team
            // counters, the death screen, the kill feed and its coins.
            Obj("GameUI", null, typeof(Canvas), typeof(GameUI), typeof(GameLang));
            Obj("GameUI/TimePanelGO", null, typeof(Timer));
            Obj("GameUI/TimePanelGO/Clock", null, typeof(Image));
            Obj("GameUI/TimePanelGO/Minutes", null, typeof(Text));
            Obj("GameUI/TimePanelGO/Seconds", null, typeof(Text));
            Obj("GameUI/TeamPanelGO/RespawnTerrorText", null, typeof(Text));
            Obj("GameUI/TeamPanelGO/RespawnContraText", null, typeof(Text));
            Obj("GameUI/DeathPanelGO/DeadTimer", null, typeof(Text));
            Obj("GameUI/DeathPanelGO/KillerWindow/KillerNameText", null, typeof(Text));
            Obj("GameUI/DeathPanelGO/KillerWindow/KilledGunText", null, typeof(Text));
            Obj("GameUI/DeathPanelGO/KillerWindow/KilledDamageText", null, typeof(Text));
            Obj("GameUI/KillerPanel", null, typeof(KillerPanel));
            Obj("GameUI/GoldRevenueGO/Coins", null, typeof(Text));
            // The HUD's buttons and hotbar (NewInventory finds "ItemPanel", FireButton the crosshair images).
            Obj("GameUI/FireButton", null, typeof(FireButton), typeof(Image));
            Obj("GameUI/JumpButton", null, typeof(JumpButton), typeof(Button));
            Obj("GameUI/ReloadButton", null, typeof(ReloadButton), typeof(Button));
            Obj("GameUI/ZoomButton", null, typeof(ZoomButton), typeof(Button));
            for (int i = 1; i <= 4; i++) Obj("GameUI/Crosshair/CrosshairImage" + i, null, typeof(Image));
            Obj("GameUI/NewInventory", null, typeof(NewInventory));
            for (int i = 0; i < 8; i++) Obj("GameUI/ItemPanel/Slot" + i, null, typeof(Slot), typeof(Image));
            Obj("GameUI/Chat", null, typeof(Chat));
            Obj("GameUI/Achivments", null, typeof(Achivments));
            // The pause window with the in-match scoreboard (rows under child 0's child 0).
            Obj("GameUI/OptionsGame", null, typeof(OptionsGame));
            Obj("GameUI/OptionsGame/Scroll/Rows", null);

            // The team choice and waiting screen over the match; it moves the HUD off screen while up.
            Obj("ChooseComand", null, typeof(ChooseComand));
            // The match's part of the services: the video after the match, the rooms to follow the master into.
            Obj("Services", null, typeof(Advertiser), typeof(AllRandomRooms));

            Refs(Get<GameUI>(), "EndGameCanvas/EndGamePanelGO", "EndGameCanvas/CommandWinPanelGO", "GameUI/TimePanelGO",
                "GameUI/TeamPanelGO", "GameUI/DeathPanelGO", "GameUI/DeathPanelGO/DeadTimer", "GameUI/DeathPanelGO/KillerWindow",
                "GameUI/DeathPanelGO/KillerWindow/KillerNameText", "GameUI/DeathPanelGO/KillerWindow/KilledGunText",
                "GameUI/DeathPanelGO/KillerWindow/KilledDamageText", "GameUI/KillerPanel", "GameUI/GoldRevenueGO");
            Refs(Get<LeedBoard>(), "EndGameCanvas/EndGamePanelGO/GoldRev", "EndGameCanvas/EndGamePanelGO/LoadingEndGame");
            Get<LeedBoard>().ItemContainer = Get<LeedBoard>().transform.Find("Board/Rows").gameObject;
            Get<LoadingText>().ShowADWhenDoneLoad = true;
            Refs(Get<TeamRespawn>(), "GameUI/TeamPanelGO/RespawnTerrorText", "GameUI/TeamPanelGO/RespawnContraText");
            Get<ChooseComand>().GameCanvas = Get<Timer>().GameCanvas = Get<GameUI>().gameObject;
            Get<ChooseComand>().PlayerNamePrefab = Prefab("PlayerName", null, typeof(Text));
            GameObject row = ScoreRow();
            GameObject header = Prefab("Description", null);
            Prefab("Description/Caption/Text", null, typeof(Text));
            Get<OptionsGame>().LinePrefab = Get<LeedBoard>().LinePrefab = row;
            Get<OptionsGame>().DescriptionPrefab = Get<LeedBoard>().DescriptionPrefab = header;
            SpawnDirector spawns = Get<SpawnDirector>();
            spawns.PlayerPrefab = Player();
            spawns.RemotePlayerPrefab = RemotePlayer();
            spawns.EmptyCameraPrefab = Prefab("EmptyCamera", null, typeof(Camera), typeof(EmptyCameraLook));
            // Spawn points above the world's floor, one per team, and a point for the fly-by camera.
            spawns.SpawnPoints = new[] { Obj("Spawns/Terror", null).transform, Obj("Spawns/Contra", null).transform };
            spawns.SpawnPoints[0].position = new Vector3(-8, 10, 0);
            spawns.SpawnPoints[1].position = new Vector3(8, 10, 0);
            spawns.CameraPoints = new[] { Obj("Spawns/Camera", null).transform };
            spawns.CameraPoints[0].position = new Vector3(0, 20, -12);
            Fill();
            // The round's win panel shows only when a round is won.
            Get<TeamWin>().TeamWinPanel.SetActive(false);
            // The look sensitivity slider's range; dragging it calls ChangeSensetive.
            OptionsGame options = Get<OptionsGame>();
            options.OptionsLookSensevitySlider.minValue = 1;
            options.OptionsLookSensevitySlider.maxValue = 30;
            options.OptionsLookSensevitySlider.onValueChanged.AddListener(value => options.ChangeSensetive());
            WorldParts();
            WeaponParts();
            SurvivalParts();
        }

        /// <summary>Points the owner's fields at the scene's objects at these paths (each field is named as its object).</summary>
        static void Refs(Component owner, params string[] paths)
        {
            foreach (string path in paths)
            {
                string[] names = path.Split('/');
                Transform t = roots.First(r => r.name == names[0]).transform;
                for (int i = 1; i < names.Length; i++) t = t.Find(names[i]);
                FieldInfo f = owner.GetType().GetField(names[names.Length - 1]);
                f.SetValue(owner, f.FieldType == typeof(GameObject) ? t.gameObject : (object)t.GetComponent(f.FieldType));
            }
        }

        /// <summary>The hotbar's items (Resources "Items"): item i is at index i, with its count as a label.</summary>
        public static Object[] Folder(string path)
        {
            if (path != "Items")
                return new Object[0];
            return Enumerable.Range(0, 141).Select(i =>
            {
                GameObject item = Prefab(i.ToString(), "Items", typeof(Item), typeof(DragHandler), typeof(Image));
                item.GetComponent<Item>().NumberItem = (ushort)i;
                Prefab(i + "/Count", null, typeof(Text));
                return (Object)item;
            }).ToArray();
        }

        /// <summary>
        /// A scoreboard row: under child 0, the name, kills and deaths texts (0-2), the reward text and icon
        /// (3, 4), an unused mark (5), the two build-right toggles (6, 7) and the kick button (8).
        /// </summary>
        static GameObject ScoreRow()
        {
            GameObject row = Prefab("Row", null);
            foreach (string cell in new[] { "Name", "Kills", "Deaths", "Reward" })
                Prefab("Row/Cells/" + cell, null, typeof(Text));
            Prefab("Row/Cells/Coin", null, typeof(Image));
            Prefab("Row/Cells/Mark", null, typeof(Image));
            Prefab("Row/Cells/Disallow", null, typeof(AdminRightsButton), typeof(Button));
            Prefab("Row/Cells/Allow", null, typeof(AdminRightsButton), typeof(Button));
            Prefab("Row/Cells/Ban", null, typeof(BanSystem), typeof(Button));
            return row;
        }

        /// <summary>
        /// The local player: PlayerControl wakes before PlayerAnimation (which puts the weapon's stats in
        /// it); the camera is a child. Each weapon model has its animator and its sound.
        /// </summary>
        static GameObject Player()
        {
            GameObject player = Prefab("Player", "Player", typeof(PlayerControl), typeof(CharacterController), typeof(vp_FPController),
                typeof(vp_FPInputMobile), typeof(AudioSource), typeof(PlayerAudio), typeof(CameraEventsSender));
            GameObject camera = Prefab("Player/Camera", "MainCamera", typeof(Camera), typeof(CameraBeauty), typeof(vp_FPCamera));
            camera.transform.localPosition = new Vector3(0, 1.6f, 0);
            PlayerAnimation hands = Prefab("Player/Camera/Hands", null, typeof(PlayerAnimation)).GetComponent<PlayerAnimation>();
            With(hands, new[] { typeof(Animator), typeof(AudioSource) }, "PistolGO", "PistolGlokGO", "PistolDEGO", "RifleGO", "RifleModGO",
                "M14GO", "M14ModGO", "ShotgunGO", "ShotgunBlokyGO", "SniperGO", "MP5GO", "MP5ModGO", "HatchetGO", "NewHatchetGO",
                "GrenadeGO", "EmptyHandGO", "UZIGO", "UZIModGO", "Bazooka", "Katana", "KarambitGO", "ZombieHandsGO", "ZombieGob", "AKSUGO", "SWDGO");
            // The block in hand shows the chosen block's texture (NewInventory.ChangeItem).
            With(hands, new[] { typeof(SkinnedMeshRenderer) }, "BlockRed", "BlockBlue");
            // The arms wear the player's skin (or the zombie's).
            hands.AllWillyObjects = new[] { Prefab("Player/Camera/Hands/Arms", null, typeof(SkinnedMeshRenderer)).GetComponent<SkinnedMeshRenderer>() };
            PlayerAudio audio = player.GetComponent<PlayerAudio>();
            audio.Footsteps = Clips(1);
            audio.ZombieSND = Clips(3);
            audio.ZombieHit = Clips(1);
            return player;
        }

        /// <summary>
        /// Another player's avatar: moved by AvatarAnim towards the position last received (Treshold per
        /// second), animated through its model's Animator; the ragdoll parts carry colliders.
        /// </summary>
        static GameObject RemotePlayer()
        {
            GameObject avatar = Prefab("Avatar", "Enemy", typeof(AudioSource), typeof(Unit), typeof(AvatarAnim));
            Prefab("Avatar/Model", null, typeof(Animator));
            Prefab("Avatar/Model/Body", null, typeof(Rigidbody), typeof(BoxCollider));
            AvatarAnim anim = avatar.GetComponent<AvatarAnim>();
            anim.Treshold = 10;
            With(anim, new[] { typeof(AudioSource) }, "PistolGO", "RifleGO", "RifleModGO", "ShotgunGO", "SniperGO", "KnifeGO", "KarambitGO",
                "MP5GO", "MP5ModGO", "GrenadeGO", "M14GO", "M14ModGO", "SpasGO", "NewPistolGO", "DEGO", "HatchetGO", "KatanaGO", "UZIGO",
                "UZIModGO", "BazookaGO", "AKSUGO", "SWDGO");
            anim.Footsteps = Clips(1);
            anim.ZombieSND = Clips(3);
            anim.ZombieHitSND = Clips(3);
            anim.Flashes = Enumerable.Range(0, 3).Select(i => EngineHost.Prefab("Flash")).ToArray();
            return avatar;
        }

        /// <summary>The prefabs made so far, by name.</summary>
        static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        /// <summary>
        /// A prefab object at a path ("Parent/Child" puts it under the prefab Parent), with the components
        /// and their inspector references filled.
        /// </summary>
        static GameObject Prefab(string path, string tag, params Type[] components)
        {
            int slash = path.LastIndexOf('/');
            GameObject go;
            if (slash < 0)
                go = EngineHost.Prefab(path);
            else
            {
                string[] names = path.Split('/');
                Transform parent = prefabs[names[0]].transform;
                for (int i = 1; i < names.Length - 1; i++)
                    parent = parent.Find(names[i]) ?? NewChild(parent, names[i]);
                go = NewChild(parent, names[names.Length - 1]).gameObject;
            }
            if (slash < 0) prefabs[path] = go;
            if (tag != null) go.tag = tag;
            foreach (Type t in components)
                if (go.GetComponent(t) == null) go.AddComponent(t);
            foreach (Type t in components)
                if (go.GetComponent(t) is MonoBehaviour b) Inspector.Fill(b, x => null);
            return go;
        }

        static Transform NewChild(Transform parent, string name)
        {
            var go = new GameObject(name);
            go.transform.SetParent(parent, false);
            return go.transform;
        }

        /// <summary>Adds the components to the objects of the owner's named GameObject fields.</summary>
        static void With(Component owner, Type[] components, params string[] fields)
        {
            foreach (string field in fields) Part(owner, field, components);
        }

        static AudioClip[] Clips(int n)
        {
            return Enumerable.Range(0, n).Select(i => new AudioClip { name = "Clip" + i }).ToArray();
        }
    }
}
