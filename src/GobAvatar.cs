using UnityEngine;

/// <summary>
/// This is just a basic example of how to create explosions. You could modify this script to have rays or raycasts(recommended), or any other method of collision
/// </summary>
public class GobAvatar : MonoBehaviour {
   private bool Bang;
	// Use this for initialization
	void Start () {
        // Explodes after 10 seconds if nothing triggers it first.
        Invoke("Explosion", 10);
    }
	
    public GameObject ExplosionParticles;
    public bool ChunkExplos;
    private void Explosion()
    {
        GameObject Exploded = Instantiate(ExplosionParticles, transform.position, transform.rotation) as GameObject;

        Exploded.GetComponent<ParticleSystem>().startSize = 1f;
        Destroy(Exploded, 2.2f);
        // Bang keeps a later chunk contact from exploding it again during the 0.1 s before it is
        // destroyed.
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
        if (!Bang && other.tag == "Player")
        {
            Explosion();

        }
    }
}
