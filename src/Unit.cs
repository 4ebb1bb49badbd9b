/*
 * Keeps a unit's health and death state. Awake finds the child effects by child index on objects
 * tagged Creature, finds the player, and calls Init to fill hp. ReceiveDamage lowers both hp and
 * Life, but only Life sets isDead.
 */
using UnityEngine;
using System.Collections.Generic;

public class Unit : MonoBehaviour {

    public float maxHp = 100;
    public bool GrenadeHit = false;

    public GameObject PlayerGO;
    public List<Rigidbody> ragdoll;
    public AnimationController anim;
    public Unit killer;
    public UnitType type;

    public float Life;
    public ushort ResourceAdd;
    public ushort ResourceAddQuant;

    public ParticleSystem DeathPS;
    public ParticleSystem BeatPS;
    public GameObject NewDust;

    private float _hp;

    private float removeTime = float.PositiveInfinity;
    private float removeDelta = 2f; // After sec creature removed
    private Ray ray;
    private RaycastHit hit;

    public bool isDead = false;

  

    /*********************************
     *              PROC              
     *********************************/
    public float hp
    {
        get { return _hp; }
        // The setter caps hp at maxHp. ReceiveDamage writes _hp directly, so hp can fall below
        // zero.
        set { _hp = value; if (_hp > maxHp) { _hp = maxHp; } }
    }

    void Awake() {
       
        if (tag == "Creature") // Parts of the unity is the child by default, this function looks for its in the order in which it goes.
        {
            // Child 1 and child 2 must each carry a ParticleSystem, and both are stopped at spawn.
            DeathPS = transform.GetChild(2).GetComponent<ParticleSystem>();
            BeatPS = transform.GetChild(1).GetComponent<ParticleSystem>();
            DeathPS.Stop();
            BeatPS.Stop();
        }
        PlayerGO = GameObject.FindGameObjectWithTag("Player");
        Init();

        if (tag == "Creature")
        {
            NewDust = transform.GetChild(3).gameObject;
        }
    }

	void Start () {
       
    }

    public void GrenadeHitNormalize()
    {
        GrenadeHit = false;
    }

    public void Init()
    {
        anim = GetComponent<AnimationController>();
        hp = maxHp;
    }

    private void InitRagdoll()
    {
        // Gathers every Rigidbody under this object, its own included, and makes each one
        // kinematic with its collider off, so physics does not move them.
        ragdoll = new List<Rigidbody>(GetComponentsInChildren<Rigidbody>());
        for (int index = 0; index < ragdoll.Count; index++)
        {
            ragdoll[index].isKinematic = true;
            if (ragdoll[index].GetComponent<Collider>())
                ragdoll[index].GetComponent<Collider>().enabled = false;
        }
    }

    private void RemoveRagdoll()
    {
        for (int index = 0; index < ragdoll.Count; index++)
        {
            // Skips entries that are null or already destroyed, since a destroyed Unity object
            // tests false.
            if (ragdoll[index])
            { 
                ragdoll[index].isKinematic = true;
                if (ragdoll[index].GetComponent<Collider>())
                    Destroy(ragdoll[index].GetComponent<Collider>());
            }
        }
    }

    public enum UnitType {
        Man,
        Zombie,
        Wolf,
        Deer,
        Player,
        Robber = Player
    }

    public void ReceiveDamage(float damage)
    {
        if (GetComponent<FPSInputController>()) {
            // Passing false skips the ground check, so a damaged player is pushed into a jump
            // wherever they stand.
            GetComponent<FPSInputController>().Jump(false);
        }

        _hp -= damage;
        Life -= damage;

        // Death depends on Life alone. For example, Life 30 and damage 30 gives 0 and sets isDead.
        if(Life <= 0)
        {
            isDead = true;
        }
    }

    public void SetColorMeshNormal()
    {
        // Objects named sk_bug have their renderer on child 0. Other objects have it on child 0 of
        // child 0.
        if (name == "sk_bug")
        {
            transform.GetChild(0).GetComponent<Renderer>().material.color = Color.white;
        }
        else
        {
            transform.GetChild(0).transform.GetChild(0).GetComponent<Renderer>().material.color = Color.white;
        }
        BeatPS.Stop();
    }

}
