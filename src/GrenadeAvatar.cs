using UnityEngine;

/// <summary>
/// This is just a basic example of how to create explosions. You could modify this script to have rays or raycasts(recommended), or any other method of collision
/// </summary>
public class GrenadeAvatar : MonoBehaviour {
   /// <summary>
   /// A visual copy of the grenade: it explodes and shows effects, but deals no damage or block
   /// changes.
   /// </summary>
   private float LaunchTime;
    public GameObject ExplosionParticles;
    private bool Bang;
        private BoxCollider GrenadeCollider;
	// Use this for initialization
	void Start () {
        LaunchTime = Time.time;
        GrenadeCollider = GetComponent<BoxCollider>();
        GrenadeCollider.enabled = false;
        // The 0.1 s delay keeps it from going off on the thrower at spawn.
        Invoke("EnableCollider", 0.1f);
    }
	
    void Update()
    {
        if (LaunchTime + 3f <= Time.time && !Bang)
        {
          Explosion();
        }
    }

    void EnableCollider()
    {
        GrenadeCollider.enabled = true;
    }

    public bool ChunkExplos;
    private void Explosion()
    {
        GrenadeCollider.size = new Vector3(4, 4, 4);
        GameObject Exploded = Instantiate(ExplosionParticles, transform.position, transform.rotation) as GameObject;

        Exploded.GetComponent<ParticleSystem>().startSize = 3f;
        Destroy(Exploded, 2.2f);
        Bang=true;
        Destroy(gameObject, 0.1f);
    }

    

    void OnTriggerEnter(Collider other)
    {
        if (ChunkExplos && !Bang && other.tag == "Chunk")
        {

            Explosion();
        }
        if (other.tag == "Player")
        {
            // Only a grenade that has not gone off yet, with size x still 1, explodes when it
            // touches a player.
            if (GrenadeCollider.size.x == 1)
            {
                GrenadeCollider.size = new Vector3(4, 4, 4);
                Explosion();
            }
        }
    }
}
