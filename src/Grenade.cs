/*
 * A thrown grenade whose box trigger stays off for its first 0.1 s. It explodes 3 s after launch,
 * or earlier on contact with a chunk (when ChunkExplos is set) or with a mortal avatar. Exploding
 * grows the trigger to 4×4×4, calls GlobalVoxelEvents.Grenade for every voxel in the 3×3×3 cube
 * around it, and removes the grenade 0.1 s later. During that window the enlarged trigger keeps
 * catching bodies, and OnTriggerEnter applies blast damage to them.
 */
using UnityEngine;

/// <summary>
/// This is just a basic example of how to create explosions. You could modify this script to have rays or raycasts(recommended), or any other method of collision
/// </summary>
public class Grenade : MonoBehaviour {
   private float LaunchTime;
   private bool Bang;
    private BoxCollider GrenadeCollider;
   public string ID = "None";
	// Use this for initialization
	void Start () {
        LaunchTime = Time.time;
        GrenadeCollider = GetComponent<BoxCollider>();
        GrenadeCollider.enabled = false;
            // Contacts in the first 0.1 s after spawn raise no trigger events.
            Invoke("EnableCollider", 0.1f);
        
	}
	
    void Update()
    {
        // Bang stops the fuse from firing again in the frames before the delayed Destroy removes
        // the object.
        if (LaunchTime + 3f <= Time.time && !Bang)
        {
          Explosion();
        }
    }

    void EnableCollider()
    {
        GrenadeCollider.enabled = true;
    }
    public GameObject ExplosionParticles;
    public bool ChunkExplos;
    private void Explosion()
    {
        GrenadeCollider.size = new Vector3(4, 4, 4);
        GameObject Exploded = Instantiate(ExplosionParticles, transform.position, transform.rotation) as GameObject;

        Exploded.GetComponent<ParticleSystem>().startSize = 3f;
        Destroy(Exploded, 2.2f);
        VoxelInfo raycast = Engine.PositionToVoxelInfo(transform.position);

        for (int x = -1; x <= 1; x++)
        {
            for(int y = -1; y <= 1; y++)
            {
                for(int z = -1; z <= 1; z++)
                {
                    // Unlike Gob, every voxel found in the cube is passed on, up to 27 calls.
                    raycast = Engine.PositionToVoxelInfo(transform.position + new Vector3(x, y, z));

                    if (raycast != null)
                        GlobalVoxelEvents.Grenade(raycast);
                }
            }
        }
        Bang = true;
        Destroy(gameObject, 0.1f);
    }

    

    void OnTriggerEnter(Collider other)
    {
        Debug.Log("Grenade tag " + other.tag);
        if (ChunkExplos && !Bang && other.tag == "Chunk")
        {
      
            Explosion();
        }
        // An object tagged Player is handled as the local player. Once the blast has happened and
        // PlayerControl still reports life left, 200 damage is sent against the local player's own
        // network ID as "Suicided".
        if (other.tag == "Player")
        {
            if (Bang && PlayerControl.Instance.Life>0)
            {
                if (GameInfo.GameMode == "Builder")
                {
                    // In Builder mode this return also skips the avatar handling below.
                    return;
                }
                PhotonServer.Instance.SendDamageToEnemy(PhotonNetwork.player.ID.ToString(),GameInfo.PlayerName, 200, "Suicided", false);
            }
        }
        if (other.gameObject.GetComponentInParent<AvatarAnim>())
        {
            if (!other.gameObject.GetComponentInParent<AvatarAnim>().Immortal)
            {
                // Explosion sets the size to 4, so this check treats an x size of 1 as not yet
                // exploded. Later avatar contacts then take damage without a second explosion.
                if (GrenadeCollider.size.x == 1)
                {
                    GrenadeCollider.size = new Vector3(4, 4, 4);
                     Explosion();
                }
                    if ((other.gameObject.GetComponentInParent<AvatarAnim>().ID != ID || GameInfo.GameMode == "DM"))
                    {

                    if (other.gameObject.GetComponentInParent<Unit>().gameObject.GetComponent<AvatarAnim>().DeathState == false
                        && GameInfo.GameMode != "Builder" && !other.gameObject.GetComponentInParent<Unit>().GrenadeHit)
                    {

                        Debug.Log("Attack enemy");
                        if (other.gameObject.GetComponentInParent<Unit>().Life <= 200)
                        {
                            // Only a kill counts for the grenade-kill achievement.
                            Achivments.Instance.AddGrenadeKill();
                            other.gameObject.GetComponentInParent<Unit>().gameObject.GetComponent<AvatarAnim>().DeathState = true;
                            other.gameObject.GetComponentInParent<Unit>().gameObject.GetComponent<AvatarAnim>().ActivateRagdoll();
                            other.gameObject.GetComponentInChildren<Rigidbody>().AddForce(((other.gameObject.GetComponentInChildren<Rigidbody>().gameObject.transform.position - transform.position) * 5), ForceMode.Impulse);
                            other.gameObject.GetComponentInParent<Unit>().gameObject.GetComponent<AvatarAnim>().GetDamage("");
                            if (GameInfo.GameMode != "DM" && GameInfo.GameMode != "Builder")
                            {
                                PhotonClient.Instance.DecrementTeamCount(other.gameObject.GetComponentInParent<Unit>().gameObject.GetComponent<AvatarAnim>().ID);

                            }

                        }
                        // "Bazooka" is reported when ChunkExplos is set and "Grenade" otherwise.
                        // Either way, 200 damage is sent whether or not the local kill ran.
                        if (ChunkExplos)
                        {
                                PhotonServer.Instance.SendDamageToEnemy(other.gameObject.GetComponentInParent<Unit>().gameObject.name.ToString(), other.gameObject.GetComponentInParent<AvatarAnim>().NamePlayerText.text, 200, "Bazooka", false);


                        }
                        else
                        {
                            PhotonServer.Instance.SendDamageToEnemy(other.gameObject.GetComponentInParent<Unit>().gameObject.name.ToString(), other.gameObject.GetComponentInParent<AvatarAnim>().NamePlayerText.text, 200, "Grenade", false);

                        }

                        // This is the same guard Gob uses: while GrenadeHit is set, no further
                        // blast hits this unit. GrenadeHitNormalize is scheduled on the Unit 0.3 s
                        // later.
                        other.gameObject.GetComponentInParent<Unit>().GrenadeHit = true;
                        other.gameObject.GetComponentInParent<Unit>().Invoke("GrenadeHitNormalize", 0.3f);
                    }
                }
            }

        }
    }
}
