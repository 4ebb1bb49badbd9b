/*
 * Runs match tests against a simulated Photon cloud. InMatch logs in, joins a quick-game room and
 * adds the remote player bob, whose client is played through RPCs sent with From. Bob then spawns
 * or moves his avatar. Each test acts through the UI buttons and checks the clip text, the
 * SendDamage RPCs in PhotonCloud.SentRpcs, the avatar's death state, ragdoll speed and voxel
 * blocks. SentRpcs is cleared just before the step being measured, so earlier traffic is not
 * counted, and the waits between steps decide which shots fire.
 */
using System;
using System.Linq;
using GameHost;
using UnityEngine;
using Xunit;

namespace GameTests
{
    /// <summary>Weapons in the match: Bob plays the other side, his client answers through RPCs.</summary>
    public class WeaponTests : Play
    {
        /// <summary>
        /// Null until InMatch adds the remote player, so From and Bob only work after InMatch.
        /// </summary>
        PhotonPlayer bob;

        /// <summary>First start, quick game into a room of our own; Bob takes the blue side, we the red; the round starts.</summary>
        void InMatch(string mode = "TDM", Action owned = null)
        {
            Wait(13);
            Press("PLobby.ChooseLang", "EN");
            Press("LogIn.LoginToGame");
            Wait(5);
            // Runs after login but before the play button, so a shop selection made here sets the
            // weapon this match starts with.
            owned?.Invoke();
            GameInfo.GameMode = mode;
            Press("PLobby.PlayButton");
            Press("PLobby.ChooseRegion", "eu");
            Press("PLobby.ChooseQuickGame");
            Wait(1);
            // Bob can only be added after the quick game has put us in a room.
            bob = PhotonCloud.AddRemotePlayer("Bob");
            From("PlayerChooseComand", bob, "Bob", "Contra");
            Press("ChooseComand.ChooseRedComand");
            Wait(18);
        }

        /// <summary>
        /// Delivers the call on the PhotonServer object's view as if bob sent it. The args are
        /// passed on unchanged, so their order must match the receiving method's parameters.
        /// </summary>
        void From(string method, params object[] args) => PhotonCloud.DeliverRpc(PhotonServer.Instance.GetComponent<PhotonView>(), bob, method, args);

        /// <summary>Bob's avatar stands (or moves) with its feet there, facing away; spawn protection is over.</summary>
        GameObject Bob(Vector3 feet, string team = "Contra")
        {
            // The avatar is created only on the first call and only moved afterwards, so
            // EnemyGO[0] stays the same object and keeps losing life across calls.
            if (SpawnDirector.Instance.EnemyGO.Count == 0)
                From("CreateInstancePlayer", bob, "Bob", team, "Rifle", 0, feet.x, feet.y, feet.z, 0f, 0f, 0f, 1f, false, false, 0);
            From("MoveInstancePlayer", bob, "Bob", team, "Rifle", 0, feet.x, feet.y, feet.z, false, false, 0);
            // The teammate test shows why this wait is needed: shots 0.3 s after a spawn do no
            // damage, while shots after three more seconds do.
            Wait(3.5f);
            return SpawnDirector.Instance.EnemyGO[0];
        }

        /// <summary>
        /// Targets are placed relative to the camera, so a shot with the view unchanged goes
        /// straight along +z from here.
        /// </summary>
        static Vector3 Eye => Camera.main.transform.position;

        /// <summary>Taps the hotbar item of that id.</summary>
        static void Tap(int item) => UnityEngine.Object.FindObjectsOfType<Item>().First(i => i.NumberItem == item).GetComponent<DragHandler>().OnPointerDown(null);

        void Shoot()
        {
            // Pressing and releasing at once fires a single shot, even for weapons that fire while
            // held.
            Press("FireButton.OnPointerDown");
            Press("FireButton.OnPointerUp");
        }

        /// <summary>Runs frames until Bob's avatar falls dead (three seconds at most).</summary>
        static void UntilDead(GameObject avatar)
        {
            // Stops at death or after three seconds of game time without failing. The asserts that
            // follow catch a timeout.
            for (float end = Time.time + 3; !avatar.GetComponent<AvatarAnim>().DeathState && Time.time < end;) EngineHost.Frame();
        }

        /// <summary>The ragdoll part that took the killing push: the fastest one.</summary>
        static Rigidbody Pushed(GameObject avatar) => avatar.GetComponentsInChildren<Rigidbody>().OrderByDescending(r => r.velocity.magnitude).First();

        /// <summary>The angle between two directions seen from above.</summary>
        static float Flat(Vector3 a, Vector3 b) => Vector3.Angle(new Vector3(a.x, 0, a.z), new Vector3(b.x, 0, b.z));

        /// <summary>
        /// Collects every SendDamage since the last Clear. The cast unboxes Args[1], so that value
        /// must be a boxed float.
        /// </summary>
        static float[] Damages() => PhotonCloud.SentRpcs.Where(r => r.Method == "SendDamage").Select(r => (float)r.Args[1]).ToArray();
        /// <summary>
        /// Returns null when nothing is playing, so reading .name on the result then throws instead
        /// of failing an assert.
        /// </summary>
        static AudioClip Playing(AudioSource s) => s.isPlaying ? s.clip : null;

        [Fact]
        public void EachWeaponInHandGivesItsStatsAndClip()
        {
            InMatch(owned: () => LobbyInventory.SniperShop.Selected = true);
            PlayerControl me = PlayerControl.Instance;
            Assert.Equal("Sniper", PlayerAnimation.Instance.Animation);
            // The values are compared in this order: Damage, FireRate, Range, MinAccuracy,
            // MaxAccuracy.
            Assert.Equal(new[] { 110, 1.5f, 300, 20, 88 }, new[] { me.Damage, me.FireRate, me.Range, me.MinAccuracy, me.MaxAccuracy });
            // The clip text shows loaded rounds, then the reserve.
            Assert.Equal("10/30", Text("ClipText"));
            Assert.Equal(1, ZoomButton.Instance.transform.localScale.x);
            Press("ZoomButton.Zoom");
            Wait(1);
            Assert.True(GameUI.Instance.SniperCrossGO.activeSelf);
            // Compares the field of view to 0 decimal places.
            Assert.Equal(10, Camera.main.fieldOfView, 0);
            Shoot();
            Assert.Equal("9/30", Text("ClipText"));
            // Firing drops the zoom crosshair.
            Assert.False(GameUI.Instance.SniperCrossGO.activeSelf);

            Tap(119);
            Assert.Equal("Glok", PlayerAnimation.Instance.Animation);
            Assert.Equal(new[] { 18, 0.25f, 45, 40, 68 }, new[] { me.Damage, me.FireRate, me.Range, me.MinAccuracy, me.MaxAccuracy });
            // For the pistol the zoom button is hidden by scaling it to 0.
            Assert.Equal(0, ZoomButton.Instance.transform.localScale.x);
            Assert.Equal("17/51", Text("ClipText"));
            // The 0.3 s gaps are longer than the 0.25 fire rate, so all 17 shots fire and empty
            // the clip: 17/51 becomes 0/51.
            for (int i = 0; i < 17; i++)
            {
                Wait(0.3f);
                Shoot();
            }
            Assert.Equal("0/51", Text("ClipText"));
            Wait(0.3f);
            // A shot with an empty clip only plays NoAmmoSND and changes no count.
            Shoot();
            Assert.Equal("0/51", Text("ClipText"));
            Assert.Equal("NoAmmoSND", Playing(me.GetComponent<AudioSource>()).name);
            // The reload moves a full clip out of the reserve: 51 − 17 = 34.
            Press("ReloadButton.Reload");
            Assert.Equal("17/34", Text("ClipText"));
            // A shot right after reloading does not fire. Two seconds later it does, and the count
            // goes 17 to 16.
            Shoot();
            Assert.Equal("17/34", Text("ClipText"));
            Wait(2);
            Shoot();
            Assert.Equal("16/34", Text("ClipText"));

            Tap(125);
            Assert.Equal("Knife", PlayerAnimation.Instance.Animation);
            Assert.Equal(new[] { 50, 0.5f, 3 }, new[] { me.Damage, me.FireRate, me.Range });
            // With the knife, Text returns null because no clip text is shown.
            Assert.Null(Text("ClipText"));
            Tap(119);
            // Switching back restores the pistol's own count.
            Assert.Equal("16/34", Text("ClipText"));
        }

        [Fact]
        public void ShotsHurtByBodyZoneAndTheKillPaysTheKiller()
        {
            InMatch();
            Vector3 ahead = Eye + Vector3.forward * 6;
            GameObject avatar = Bob(ahead - Vector3.up * 1.65f);
            // Clears earlier traffic so Damages sees only these shots.
            PhotonCloud.SentRpcs.Clear();
            // The MP5 fires while the button is held, one shot for this short tap.
            Shoot();
            Assert.Equal("HitHeadSND", Playing(PlayerAudio.Instance.AdditionalAS).name);
            // Shifting the avatar sideways and lowering it changes what the straight shot hits,
            // which gives the three damages checked below.
            Bob(ahead + new Vector3(0.33f, -1.3f, 0));
            Shoot();
            Bob(ahead - Vector3.up * 1.3f);
            Shoot();
            Assert.Equal(new[] { 48, 12.5f, 20 }, Damages());
            // 48 + 12.5 + 20 = 80.5 taken from 100 leaves 19.5.
            Assert.Equal(19.5f, avatar.GetComponent<Unit>().Life, 3);
            // Three rounds fired from a 30-round clip, with 90 in reserve.
            Assert.Equal("27/90", Text("ClipText"));
            Wait(0.1f);
            // The fourth shot's 20 damage is more than the 19.5 life left, so he dies.
            Shoot();
            Assert.True(avatar.GetComponent<AvatarAnim>().DeathState);
            // The body falls along the shot.
            Assert.True(Flat(Pushed(avatar).velocity, Vector3.forward) < 10);
            Assert.Equal(1, Achivments.Instance.SimpleKill);

            // Bob's client finds him dead and reports the kill.
            string me = PhotonNetwork.player.ID.ToString();
            // The kill line and the rewards come only from Bob's report. Its 20f repeats the last
            // shot's damage, and "Terror" with our ID names us as the killer.
            From("SendKill", bob, "Bob", bob.ID.ToString(), "Contra", 20f, "MP5", GameInfo.PlayerName, "Terror", me, 0, false, false);
            Assert.Equal(GameInfo.PlayerName + " [MP5] Bob", Text("KillsText"));
            Wait(1);
            // One second later the kill has paid 5 experience and counted one kill.
            Assert.Equal(new[] { 5, 1 }, new[] { GameInfo.Experience, GameInfo.KillsTotal });
        }

        /// <summary>
        /// The tests treat 0 as an empty cell.
        /// </summary>
        static ushort Block(Vector3 at) => Engine.PositionToVoxelInfo(at).GetVoxel();
        /// <summary>
        /// Counts live explosion effects by their clone name. Older blasts still count while their
        /// effect exists.
        /// </summary>
        static int Blasts() => UnityEngine.Object.FindObjectsOfType<ParticleSystem>().Count(p => p.name == "Explosion(Clone)");

        [Fact]
        public void AGrenadeLandsAndItsBlastHurtsPlayersAndBlocksAround()
        {
            InMatch();
            // Bob stands 17 m ahead and 1.5 m to the side, on ground at height 7.5, where the jump
            // test shows the player standing.
            GameObject avatar = Bob(new Vector3(Eye.x + 1.5f, 7.5f, Eye.z + 17));
            // A double kill's pop-up is showing when the grenade goes off.
            Press("Achivments.AddKill");
            Press("Achivments.AddKill");
            Tap(124);
            PhotonCloud.SentRpcs.Clear();
            Shoot();
            Wait(1.5f);
            Vector3 at = UnityEngine.Object.FindObjectOfType<Grenade>().transform.position;
            // The grenade rests at ground height before it goes off.
            Assert.Equal(7.5f, at.y, 1);
            // The thrown grenade was the last one.
            Assert.Equal(0, NewInventory.Instance.GetQantityItems(124));
            Assert.Contains(PhotonCloud.SentRpcs, r => r.Method == "SendCoordinatesGrenade");
            // The block under the grenade exists before the blast.
            Assert.NotEqual(0, Block(at + Vector3.down * 0.5f));
            UntilDead(avatar);
            // The blast throws him away from it; a second player falls to the same blast.
            Rigidbody part = Pushed(avatar);
            Assert.True(Flat(part.velocity, part.transform.position - at) < 10);
            // Stands in for the grenade kill of a second player.
            Press("Achivments.AddGrenadeKill");
            Wait(1);
            // One hit of 200, and Args[5] names the weapon.
            Assert.Equal(new[] { 200f }, Damages());
            Assert.Equal("Grenade", PhotonCloud.SentRpcs.First(r => r.Method == "SendDamage").Args[5]);
            Assert.True(avatar.GetComponent<AvatarAnim>().DeathState);
            // The blast clears the block under it but not one 3 m away.
            Assert.Equal(0, Block(at + Vector3.down * 0.5f));
            Assert.NotEqual(0, Block(at + new Vector3(3, -0.5f, 0)));
            // The thrower takes no damage.
            Assert.Equal(100, PlayerControl.Instance.Life);
            // Once the double kill's pop-up is gone, the two grenade kills get theirs.
            Wait(2);
            Assert.Equal(GameLang.GrenadeKill1EN, Achivments.Instance.AchivText.text);
        }

        [Fact]
        public void TheCopiesOfBobsThrowsFlyAndBlowUpWithoutHarm()
        {
            InMatch();
            Bob(Eye + new Vector3(0, -1.6f, 5));
            Vector3 chest = Eye + new Vector3(0, -1, 5);
            // A copy thrown back toward us at 30 m/s from Bob's chest, 5 m ahead.
            From("SendCoordinatesGrenade", bob, chest, Quaternion.identity, Vector3.back * 30, "Bob");
            Wait(0.5f);
            // The counts go 1, 2, 3 because each earlier blast is still counted when the next one
            // is checked.
            Assert.Equal(1, Blasts());
            From("SendCoordinatesRocket", bob, chest, Quaternion.identity, new Vector3(0, -20, -20), "Bob");
            Wait(0.5f);
            Assert.Equal(2, Blasts());
            From("SendCoordinatesGob", bob, chest, Quaternion.identity, new Vector3(0, -20, -20), "Bob");
            Wait(0.5f);
            Assert.Equal(3, Blasts());
            // The copies explode near us but neither hurt us nor send any damage.
            Assert.Equal(100, PlayerControl.Instance.Life);
            Assert.Empty(Damages());
        }

        /// <summary>Turns the view down by that many degrees, as the look input does.</summary>
        static void LookDown(float degrees)
        {
            // Dividing by the look sensitivity makes one frame of input turn the view by exactly
            // that many degrees. The axis is reset afterwards so the view does not keep turning.
            Input.SetAxis("Mouse Y", -degrees / vp_FPInputMobile.Instance.MouseLookSensitivity.y);
            EngineHost.Frame();
            Input.SetAxis("Mouse Y", 0);
        }

        [Fact]
        public void ARocketBlowsUpWhereItHitsTheGround()
        {
            InMatch(owned: () => LobbyInventory.BazookaShop.Selected = true);
            // Bob is 4.4 m ahead, on the ground.
            GameObject avatar = Bob(new Vector3(Eye.x + 1, 7.5f, Eye.z + 4.4f));
            Tap(131);
            Assert.Equal("Bazooka", PlayerAnimation.Instance.Animation);
            LookDown(20);
            PhotonCloud.SentRpcs.Clear();
            Shoot();
            Wait(0.5f);
            Assert.Equal(new[] { 200f }, Damages());
            Assert.Equal("Bazooka", PhotonCloud.SentRpcs.First(r => r.Method == "SendDamage").Args[5]);
            Assert.Contains(PhotonCloud.SentRpcs, r => r.Method == "SendCoordinatesRocket");
            Assert.Equal(0, Block(new Vector3(Eye.x, 7, Eye.z + 3)));
            // The single rocket is fired, leaving 6 in reserve.
            Assert.Equal("0/6", Text("ClipText"));
            // The shooter is unhurt even though the blast is near.
            Assert.Equal(100, PlayerControl.Instance.Life);
        }

        [Fact]
        public void AZombieGobHitsThePlayerItFlewAt()
        {
            // Zombie mode starts the player in the Zombie pose.
            InMatch("Zombie");
            Assert.Equal("Zombie", PlayerAnimation.Instance.Animation);
            GameObject avatar = Bob(Eye + new Vector3(0, -1.3f, 6));
            Tap(137);
            Assert.Equal("Gob", PlayerAnimation.Instance.Animation);
            PhotonCloud.SentRpcs.Clear();
            Shoot();
            UntilDead(avatar);
            // The blast throws him away from it, the way the gob flew.
            Assert.True(Flat(Pushed(avatar).velocity, Vector3.forward) < 10);
            Wait(1);
            Assert.Equal(new[] { 200f }, Damages());
            Assert.Equal("Gob", PhotonCloud.SentRpcs.First(r => r.Method == "SendDamage").Args[5]);
            // One gob was used, leaving two.
            Assert.Equal(2, NewInventory.Instance.GetQantityItems(137));
            Assert.True(avatar.GetComponent<AvatarAnim>().DeathState);
        }

        [Fact]
        public void ThePlayerJumpsOnceFromTheGroundWalksAndTheCameraShakesBack()
        {
            InMatch();
            Transform me = PlayerControl.Instance.transform;
            Assert.Equal(7.5f, me.position.y, 2);
            PhotonCloud.SentRpcs.Clear();
            Press("JumpButton.Jump");
            // The jump is sent to others with "Jump" at Args[1].
            Assert.Contains(PhotonCloud.SentRpcs, r => r.Method == "SendAnimationPlayer" && (string)r.Args[1] == "Jump");
            Wait(0.2f);
            // A second press 0.2 s later, while in the air, adds no height: the peak stays 0.7 to
            // 0.95 above the ground.
            Press("JumpButton.Jump");
            float top = 0;
            // Thirty frames catch both the top of the jump and the landing.
            for (int i = 0; i < 30; i++)
            {
                EngineHost.Frame();
                top = Mathf.Max(top, me.position.y);
            }
            Assert.InRange(top, 8.2f, 8.45f);
            Assert.Equal(7.5f, me.position.y, 2);

            Input.SetAxis("Vertical", 1);
            Wait(1);
            Animator hand = PlayerAnimation.Instance.GetComponentsInChildren<Animator>().Single(a => a.gameObject.activeSelf);
            // The active hand animator reports a speed of 5 while walking.
            Assert.Equal(5, hand.GetFloat("Speed"), 1);
            Input.SetAxis("Vertical", 0);
            Wait(0.2f);
            // After the walk, the position's z rounds to 5.
            Assert.Equal(5, me.position.z, 0);
            Assert.Equal(0, hand.GetFloat("Speed"));
            object[] told = PhotonCloud.SentRpcs.Last(r => r.Method == "MoveInstancePlayer").Args;
            // Args[7] of the last MoveInstancePlayer carries z, the same slot Bob uses.
            Assert.Equal(me.position.z, (float)told[7], 2);

            // A bite of a quarter of the survival health shakes the view up for a moment.
            Inventory.Instance.Life -= 25;
            EngineHost.Frame();
            Assert.Equal(2, Camera.main.transform.localPosition.y, 2);
            Wait(0.1f);
            Assert.Equal(1.6f, Camera.main.transform.localPosition.y, 2);
        }

        [Fact]
        public void ShotsSpareATeammateAndAPlayerJustSpawned()
        {
            InMatch();
            // The pistol deals 18.
            Tap(119);
            Vector3 feet = Eye + new Vector3(0, -1.3f, 6);
            // Bob joins our side, so the shot does not hurt him.
            Bob(feet, "Terror");
            PhotonCloud.SentRpcs.Clear();
            Shoot();
            Assert.Empty(Damages());
            // Re-spawning Bob on the other side starts his protection again, so a shot 0.3 s later
            // still does nothing.
            From("CreateInstancePlayer", bob, "Bob", "Contra", "Rifle", 0, feet.x, feet.y, feet.z, 0f, 0f, 0f, 1f, false, false, 0);
            Wait(0.3f);
            Shoot();
            Assert.Empty(Damages());
            Wait(3);
            Shoot();
            Assert.Equal(new[] { 18f }, Damages());
        }
    }
}
