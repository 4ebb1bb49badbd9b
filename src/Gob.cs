/*
 * A thrown charge that explodes when its 10-second fuse runs out, when it touches a chunk with
 * ChunkExplos set, or when it touches an avatar that is not Immortal. Exploding spawns a particle
 * effect and destroys the charge. It also hands the first voxel of type 28 or 31, found in the
 * 3×3×3 cube around it, to GlobalVoxelEvents.Gob. An avatar contact can kill the unit locally and
 * report 200 damage over the network, guarded by the unit's GrenadeHit flag.
 */
using UnityEngine;

/// <summary>
/// This is just a basic example of how to create explosions. You could modify this script to have rays or raycasts(recommended), or any other method of collision
/// </summary>
public class Gob : MonoBehaviour {
   private float LaunchTime;
   private bool Bang;
   /// <summary>
   /// Compared with the avatar's ID. Avatars with the same ID are spared unless the game mode is
   /// DM.
   /// </summary>
   public string ID = "None";
    public GameObject ExplosionParticles;
   public bool ChunkExplos;
	// Use this for initialization
	void Start () {
        Invoke("Explosion", 10);
	}
	
    private void Explosion()
    {
        // Bang keeps a second contact in the same step from exploding it again before it is
        // destroyed.
        if (Bang)
            return;
        Bang = true;
        GameObject Exploded = Instantiate(ExplosionParticles, transform.position, transform.rotation) as GameObject;

        Exploded.GetComponent<ParticleSystem>().startSize = 1f;
        VoxelInfo raycast = Engine.PositionToVoxelInfo(transform.position);
        DestroyBlock(raycast);
        // The particles are removed after 2.2 s, on their own schedule apart from the charge.
        Destroy(Exploded, 2.2f);
        Destroy(gameObject);
    }

    private void DestroyBlock(VoxelInfo raycast)
    {
        for (int X = -1; X <= 1; X++)
        {
            for (int Y = -1; Y <= 1; Y++)
            {
                for (int Z = -1; Z <= 1; Z++)
                {
                    raycast = Engine.PositionToVoxelInfo(transform.position + new Vector3(X, Y, Z));
                    if (raycast != null)
                    {
                        ushort voxel = raycast.GetVoxel();

                        // Returns on the first match, so at most one voxel event fires per
                        // explosion. The scan runs over X, then Y, then Z, each from −1.
                        if (voxel == 28 || voxel == 31)
                        {
                            GlobalVoxelEvents.Gob(raycast);
                            return;
                        }

                    }
                }
            }
        }
    }
    void OnTriggerEnter(Collider other)
    {
        Debug.Log("Grenade tag "+other.tag);
        if (ChunkExplos && other.tag == "Chunk")
        {
             Explosion();
        }

        if (other.gameObject.GetComponentInParent<AvatarAnim>())
        {
            if (!other.gameObject.GetComponentInParent<AvatarAnim>().Immortal)
            {
                // Destroy is deferred to the end of the frame, so the damage code below still runs
                // after the charge explodes.
                Explosion();
                 if ((other.gameObject.GetComponentInParent<AvatarAnim>().ID != ID || GameInfo.GameMode == "DM"))
                 {

                    if (other.gameObject.GetComponentInParent<Unit>().gameObject.GetComponent<AvatarAnim>().DeathState == false && GameInfo.GameMode != "Builder" && !other.gameObject.GetComponentInParent<Unit>().GrenadeHit)
                    {

                        Debug.Log("Attack enemy");
                        // A unit at 200 life or less is killed locally. Outside DM and Builder
                        // modes its team count also drops.
                        if (other.gameObject.GetComponentInParent<Unit>().Life <= 200)
                        {
                            other.gameObject.GetComponentInParent<Unit>().gameObject.GetComponent<AvatarAnim>().DeathState = true;
                            other.gameObject.GetComponentInParent<Unit>().gameObject.GetComponent<AvatarAnim>().ActivateRagdoll();
                            // The impulse pushes the body away from the blast, five times its
                            // offset from the charge.
                            other.gameObject.GetComponentInChildren<Rigidbody>().AddForce(((other.gameObject.GetComponentInChildren<Rigidbody>().gameObject.transform.position - transform.position) * 5), ForceMode.Impulse);
                            other.gameObject.GetComponentInParent<Unit>().gameObject.GetComponent<AvatarAnim>().GetDamage("");
                            if (GameInfo.GameMode != "DM" && GameInfo.GameMode != "Builder")
                            {
                                PhotonClient.Instance.DecrementTeamCount(other.gameObject.GetComponentInParent<Unit>().gameObject.GetComponent<AvatarAnim>().ID);

                            }
                            Achivments.Instance.AddKill();

                        }
                        // Network damage named "Gob" is sent only when ChunkExplos is set, whether
                        // or not the local kill above ran.
                        if (ChunkExplos)
                        {
                            PhotonServer.Instance.SendDamageToEnemy(other.gameObject.GetComponentInParent<Unit>().gameObject.name.ToString(), other.gameObject.GetComponentInParent<AvatarAnim>().NamePlayerText.text, 200, "Gob", false);

                        }
                        // While GrenadeHit is set, this and other blasts skip the unit. The Unit's
                        // GrenadeHitNormalize is scheduled 0.3 s later.
                        other.gameObject.GetComponentInParent<Unit>().GrenadeHit = true;
                        other.gameObject.GetComponentInParent<Unit>().Invoke("GrenadeHitNormalize", 0.3f);
                    }
                }
            }

        }
    }
}
