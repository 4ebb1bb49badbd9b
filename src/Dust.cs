/*
 * Spawns short-lived dust puffs around this object, each rotated to match the object tagged
 * "Player". SimpleDust schedules five bursts of four puffs at random offsets, one burst every 0.1
 * s. DeathDustFunc picks three points once, then schedules ten bursts 0.2 s apart, each placing
 * one puff at every point. Each puff is destroyed after the same delay as the gap between bursts.
 */
using UnityEngine;

public class Dust : MonoBehaviour {

	public GameObject[] Dust1;
	public GameObject[] DeathDust;
	private int NumDeathDust;
	private int NumDust;
	private Vector3 MyParticle1 = new Vector3(0,0,0);
	private Vector3 MyParticle2 = new Vector3(0,0,0);
	private Vector3 MyParticle3 = new Vector3(0,0,0);


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}

	public void SimpleDust() {

		// Starting at 1 makes the first burst wait 0.1 s and the last fire at 0.5 s.
		for (int i = 1; i <= 5; i++) {  

			Invoke("ShowNextDust", (0.1f) * i);    

		}   

	}

	void ShowNextDust() {

		for (int i = 0; i <= 3; i++) {

			// The integer overload of Random.Range excludes its maximum, so every index of Dust1
			// is valid.
			GameObject puff = (GameObject)GameObject.Instantiate(Dust1 [Random.Range(0, Dust1.Length)], transform.position + new Vector3 (Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f)), GameObject.FindGameObjectWithTag ("Player").transform.rotation);

			Destroy(puff, 0.1f);

		}

	}

	public void DeathDustFunc() {

		// These points are fixed here, so all ten bursts reuse them. Calling again before the
		// bursts end moves the remaining puffs.
		MyParticle1 = transform.position + new Vector3 (Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));
		MyParticle2 = transform.position + new Vector3 (Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));
		MyParticle3 = transform.position + new Vector3 (Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));

		for (int i = 1; i <= 10; i++) {  

			Invoke("ShowNextDeathDust", (0.2f) * i);    

		}   

	}

	void ShowNextDeathDust() {
	
				GameObject puff1 = (GameObject)GameObject.Instantiate(DeathDust [Random.Range(0, DeathDust.Length)], MyParticle1, GameObject.FindGameObjectWithTag ("Player").transform.rotation);
	
				Destroy(puff1, 0.2f);

				GameObject puff2 = (GameObject)GameObject.Instantiate(DeathDust [Random.Range(0, DeathDust.Length)], MyParticle2, GameObject.FindGameObjectWithTag ("Player").transform.rotation);

				Destroy(puff2, 0.2f);

				GameObject puff3 = (GameObject)GameObject.Instantiate(DeathDust [Random.Range(0, DeathDust.Length)], MyParticle3, GameObject.FindGameObjectWithTag ("Player").transform.rotation);

				Destroy(puff3, 0.2f);

	}


}
