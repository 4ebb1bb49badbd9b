using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace GameHost
{
    public static partial class Scenes
    {
        /// <summary>
        /// What the player's weapons and the avatars hold: the muzzle flashes, the projectiles (a trigger box
        /// that finds what it touches, a small solid ball that lands, the explosion's particles), and the
        /// avatar's hit zones (each a ragdoll part with its collider) that a shot's ray finds by name.
        /// </summary>
        static void WeaponParts()
        {
            PlayerAnimation hands = prefabs["Player"].GetComponentInChildren<PlayerAnimation>(true);
            hands.Flashes = Enumerable.Range(0, 3).Select(i => EngineHost.Prefab("Flash")).ToArray();
            GameObject explosion = Prefab("Explosion", null, typeof(ParticleSystem));
            hands.GrenadeForLaunch = Projectile("Grenade", typeof(Grenade), explosion);
            hands.RocketForLaunch = Projectile("Rocket", typeof(Grenade), explosion);
            hands.GobForLaunch = Projectile("Gob", typeof(Gob), explosion);
            hands.GobForLaunch.GetComponent<Gob>().ChunkExplos = true;

            AvatarAnim avatar = prefabs["Avatar"].GetComponent<AvatarAnim>();
            avatar.Grenade = Projectile("GrenadeCopy", typeof(GrenadeAvatar), explosion);
            avatar.Rocket = Projectile("RocketCopy", typeof(GrenadeAvatar), explosion);
            avatar.Rocket.GetComponent<GrenadeAvatar>().ChunkExplos = true;
            avatar.GobGO = Projectile("GobCopy", typeof(GobAvatar), explosion);
            avatar.GobGO.GetComponent<GobAvatar>().ChunkExplos = true;
            foreach (GameObject rocket in new[] { hands.RocketForLaunch, avatar.Rocket })
                rocket.GetComponent<Rigidbody>().useGravity = false;

            // A standing body's parts, from the feet up: name, centre, size.
            var zones = new (string, Vector3, Vector3)[]
            {
                ("LeftUpLeg", new Vector3(-0.12f, 0.65f, 0), new Vector3(0.2f, 0.5f, 0.2f)),
                ("RightUpLeg", new Vector3(0.12f, 0.65f, 0), new Vector3(0.2f, 0.5f, 0.2f)),
                ("Hips", new Vector3(0, 1f, 0), new Vector3(0.4f, 0.2f, 0.25f)),
                ("Body", new Vector3(0, 1.3f, 0), new Vector3(0.45f, 0.4f, 0.25f)),
                ("LeftArm", new Vector3(-0.33f, 1.3f, 0), new Vector3(0.2f, 0.45f, 0.2f)),
                ("RightArm", new Vector3(0.33f, 1.3f, 0), new Vector3(0.2f, 0.45f, 0.2f)),
                ("Head", new Vector3(0, 1.65f, 0), new Vector3(0.25f, 0.3f, 0.25f)),
            };
            Transform model = prefabs["Avatar"].transform.Find("Model");
            foreach (var (name, centre, size) in zones)
            {
                Transform zone = model.Find(name) ?? Prefab("Avatar/Model/" + name, null, typeof(Rigidbody), typeof(BoxCollider)).transform;
                zone.localPosition = centre;
                zone.GetComponent<BoxCollider>().size = size;
            }
            // The ragdoll's main body is its hips (every ragdoll part has its collider).
            Object.DestroyImmediate(avatar.MainBody.gameObject);
            avatar.MainBody = model.Find("Hips").GetComponent<Rigidbody>();
        }

        static GameObject Projectile(string name, Type script, GameObject explosion)
        {
            GameObject go = Prefab(name, null, typeof(Rigidbody), typeof(BoxCollider), typeof(SphereCollider), script);
            go.GetComponent<BoxCollider>().isTrigger = true;
            go.GetComponent<SphereCollider>().radius = 0.1f;
            script.GetField("ExplosionParticles").SetValue(go.GetComponent(script), explosion);
            return go;
        }
    }
}
