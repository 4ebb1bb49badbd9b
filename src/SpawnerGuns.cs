/*
 * Spawns one weapon clone at this object's position and rotation every 12 seconds, starting 0.1
 * seconds after Start, and adds a FlyGun component to each clone. The weapon is chosen by a
 * cascade of separate draws, each an integer from 0 to 4 where only 0 wins.
 */
using UnityEngine;

public class SpawnerGuns : MonoBehaviour {

	public GameObject Ak47GO;
	public GameObject BerettaGO;
	public GameObject SniperGO;
	public GameObject ShotgunGO;
	public GameObject GrenadeGO;
	public GameObject MP5GO;
	public GameObject M14GO;
	public GameObject SpasGO;
	public GameObject HatchetGO;
	
	// Use this for initialization
	void Start () {
		InvokeRepeating("SpawnGun", 0.1f, 12.0f);
	}
	
	public void SpawnGun(){
		// Range with int arguments excludes 5, so each draw wins with chance 1/5, and a miss falls
		// through to a fresh draw. The AK-47 gets 20% and the hatchet 4/25, or 16%; each later
		// weapon gets four fifths of the one before. The M14, the fallback after six misses, gets
		// (4/5)^6, about 26%.
		int Rand = UnityEngine.Random.Range(0,5);
		
		if ( Rand < 1 ){ //If the AK-47
			GameObject CloneGO = (GameObject)Instantiate(Ak47GO, transform.position, transform.rotation);
			CloneGO.AddComponent<FlyGun>();
			return;
		} else if ( UnityEngine.Random.Range(0,5) < 1 ){ //If the Hatchet
			GameObject CloneGO = (GameObject)Instantiate(HatchetGO, transform.position, transform.rotation);
			CloneGO.AddComponent<FlyGun>();
			return;
		} else if( UnityEngine.Random.Range(0,5) < 1 ){ //If the shotgun
			GameObject CloneGO = (GameObject)Instantiate(SpasGO, transform.position, transform.rotation);
			CloneGO.AddComponent<FlyGun>();
			return;
		} else if ( UnityEngine.Random.Range(0,5) < 1 ){ //if the sniper
			GameObject CloneGO = (GameObject)Instantiate(SniperGO, transform.position, transform.rotation);
			CloneGO.AddComponent<FlyGun>();
			return;
		} else if ( UnityEngine.Random.Range(0,5) < 1 ) { //if the mp5
			GameObject CloneGO = (GameObject)Instantiate(MP5GO, transform.position, transform.rotation);
			CloneGO.AddComponent<FlyGun>();
			return;
		} else if ( UnityEngine.Random.Range(0,5) < 1 ) { //if the beretta
			GameObject CloneGO = (GameObject)Instantiate(BerettaGO, transform.position, transform.rotation);
			CloneGO.AddComponent<FlyGun>();
			return;
		} else if ( UnityEngine.Random.Range(0,5) < 1 ) { //if the grenade
			GameObject CloneGO = (GameObject)Instantiate(GrenadeGO, transform.position, transform.rotation);
			CloneGO.AddComponent<FlyGun>();
			return;
		} else { //if the m14
			GameObject CloneGO = (GameObject)Instantiate(M14GO, transform.position, transform.rotation);
			CloneGO.AddComponent<FlyGun>();
			return;
		}
		
	}
	

}
