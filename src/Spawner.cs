/*
 * Spawns creature prefabs at this object's position and rotation on a timer. Start schedules
 * SpawnCreature by name, and each call rolls every prefab on its own against its own percentage
 * chance.
 */
using UnityEngine;

public class Spawner : MonoBehaviour {
    
    public GameObject Bug;
    public GameObject Deer;
    public GameObject Cat;
    public GameObject Wolf;
    public GameObject Bear;
    public GameObject Zombie;
    public GameObject Skeleton;

    private int BugSpawnChance = 50;
    private int DeerSpawnChance = 30;
    private int CatSpawnChance = 30;
    private int WolfSpawnChance = 20;
    private int BearSpawnChance = 20;
    private int ZombieSpawnChance = 20;
    private int SkeletonSpawnChance = 20;
    

	// Use this for initialization
	void Start () {
        // The first call comes after 0.1 seconds, then one every 30 seconds. The string must match
        // the method name exactly.
        InvokeRepeating("SpawnCreature", 0.1f, 30);
    }
	

    public void SpawnCreature()
    {
        // Integer Random.Range leaves out the upper bound, so it returns 0 to 99, and a chance of
        // 50 spawns on 50 of 100 rolls. One call can spawn several creatures or none.
        if (Random.Range(0, 100) < BugSpawnChance) Instantiate(Bug, transform.position, transform.rotation);
        if (Random.Range(0, 100) < DeerSpawnChance) Instantiate(Deer, transform.position, transform.rotation);
        if (Random.Range(0, 100) < CatSpawnChance) Instantiate(Cat, transform.position, transform.rotation);
        if (Random.Range(0, 100) < WolfSpawnChance) Instantiate(Wolf, transform.position, transform.rotation);
        if (Random.Range(0, 100) < BearSpawnChance) Instantiate(Bear, transform.position, transform.rotation);
        if (Random.Range(0, 100) < ZombieSpawnChance) Instantiate(Zombie, transform.position, transform.rotation);
        if (Random.Range(0, 100) < SkeletonSpawnChance) Instantiate(Skeleton, transform.position, transform.rotation);
    }
}
