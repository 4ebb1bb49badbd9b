/*
 * Drives a wolf that wanders like the deer but also chases. A damaging sender, or an untargeted
 * living player inside its trigger and within the forward field of view, becomes the target. Each
 * LateUpdate it drops a target that is beyond viewRange or dead; otherwise it aims its steering
 * point at the target and runs, biting when close and facing it. A bite plays the Attack animation
 * and, 0.3 seconds later, takes attackDamage from the Inventory on the object tagged Engine.
 * Terrain ahead triggers a jump, and Life at zero strips the movement components.
 */
using UnityEngine;
using System.Collections.Generic;

public class AI_wolf : AI
{
	Unit unit;
	
	public List<Unit.UnitType> food;
	
	public float rotationSpeed = 1;
	Vector3 point;
	bool isJump;
	public float attackDelta = 0.5f;
	float nextAttack;
	public float attackDamage = 10;
	public float attackDistance = 2;
	public AudioClip barking;
	bool dead;
	public float FieldOfView = 60;
	
	float nextSearch;
	float searchDelta = 0.5f;

	float nextRandRot;
	float randRotDelta = 5;
	
	
	GameObject MyEngine;

	
	
	public override void Awake ()
	{
		base.Awake ();
		unit = GetComponent<Unit>();
                // Found once here, and both SendAttackToTarget and InactivateDeathPanel read its
                // Inventory, so an object tagged Engine must exist when the wolf wakes.
                MyEngine = GameObject.FindGameObjectWithTag("Engine");
	}
	
	void ReceiveDamage(float damage, Unit sender)
	{
		target = sender;
	}
	
	public void LateUpdate()
	{
		CollisionAvoidance();
		Rotate();
		if(target)
		{
			if((target.transform.position - tr.position).magnitude > viewRange)
			{
				target = null;
			}
		}
		if(!target)
		{
			if((point - tr.position).magnitude < 2)
			{
				Idle();
			}
			else
			{
				Walk();
			}
		}
		else
		{
			if(target.isDead)
			{
				target = null;
				return;
			}
			point = new Vector3(target.transform.position.x, tr.position.y, target.transform.position.z);
			Run();
		}
		if(unit.Life <= 0 && !dead)
		{
			Dead();
			dead = true;
		}
	}

	
	void OnTriggerStay(Collider collider)
	{
		if(!target && collider.gameObject.tag == "Player" && !collider.gameObject.GetComponent<Unit>().isDead)
		{
			Vector3 directionToTarget = collider.transform.position - transform.position;
			float angle = Vector3.Angle(directionToTarget,transform.forward);
			// The angle is measured from forward, so with a FieldOfView of 60 a player is seen
			// within 30 degrees on either side.
			if(angle < FieldOfView * 0.5)
			{
				target = collider.gameObject.GetComponent<Unit>();
				print ("Werwolf: I see you!!!");
			}
		}
	}
	
	public void Rotate()
	{
		// The point is replaced only every five seconds, and while chasing, LateUpdate resets it
		// to the target after this turn.
		RandDirection();
		tr.rotation = Quaternion.Lerp(tr.rotation, Quaternion.LookRotation(new Vector3(point.x, tr.position.y, point.z) - tr.position), rotationSpeed * Time.deltaTime);
	}
	
	void RandDirection()
	{
		if(Time.time > nextRandRot)
		{
			point = transform.position + Random.insideUnitSphere * 100;
			nextRandRot = Time.time + randRotDelta;
		}
	}
	public void Attack()
	{
		if(nextAttack < Time.time)
		{
			if(!unit.anim.currState.IsName("Attack"))
			{
				unit.anim.animator.Play("Attack");
                Invoke("SendAttackToTarget", 0.3F);
			}
			// The cooldown restarts even when Attack is already playing, so bites land at most
			// once every attackDelta seconds.
			nextAttack = Time.time + attackDelta;
		}
	}
        public void SendAttackToTarget()
        {
                MyEngine.GetComponent<Inventory>().Life -= attackDamage;
                if (MyEngine.GetComponent<Inventory>().Life <= 0)
                 {
                   target = null;
                 }
        }

        public void InactivateDeathPanel()
        {
                MyEngine.GetComponent<Inventory>().DeathPanel.SetActive(false);
        }
	public void Idle()
	{
		unit.anim.animator.SetFloat("Speed", 0f, 1f, Time.deltaTime);
		unit.anim.fps.directionVector = Vector3.zero;
	}

	public void Walk()
	{
		unit.anim.animator.SetFloat("Speed", 0.05f, 1f, Time.deltaTime);
		unit.anim.fps.directionVector = Vector3.forward * 0.5f;
	}

	public void Run()
	{
		Vector3 toTarget = target.transform.position - tr.position;
		if((target.transform.position - tr.position).magnitude < attackDistance)
		{
			// Using the wolf's own forward y makes height difference hardly count. Under 20
			// degrees it stops and bites; otherwise it keeps running while Rotate turns it.
			if(Vector3.Angle(transform.forward, new Vector3(toTarget.x, tr.forward.y, toTarget.z)) < 20)
			{
				Attack();
				unit.anim.fps.directionVector = Vector3.zero;
				unit.anim.animator.SetFloat("Speed", 0, 0f, Time.deltaTime);
			}
			else
			{
				unit.anim.animator.SetFloat("Speed", 0.99f, 1f, Time.deltaTime);
				unit.anim.fps.directionVector = Vector3.forward * 1f;
			}
		}
		else
		{
			unit.anim.animator.SetFloat("Speed", 0.99f, 1f, Time.deltaTime);
			unit.anim.fps.directionVector = Vector3.forward * 1f;
		}
	}

	public void CollisionAvoidance()
	{
		RaycastHit hit;
		if(Physics.Raycast(tr.position + Vector3.up * 0.02f + tr.forward * 0.1f, tr.forward, out hit, 1.5f, 1 << LayerMask.NameToLayer("Chunk")))
		{
			if(hit.collider.gameObject.layer == LayerMask.NameToLayer("Chunk"))
			{
				unit.anim.fps.Jump(false);
			}
		}
	}
	
	void Dead()
	{
		Destroy(GetComponent<FPSInputController>());
		Destroy(GetComponent<CharacterMotor>());
		Destroy(GetComponent<CharacterController>());
		// A dead wolf no longer turns, runs or bites.
		enabled = false;
	}
	
	public void Search()
	{
		if(Time.time > nextSearch)
		{
			Collider[] cols = Physics.OverlapSphere(tr.position, viewRange);
			for(int i = 0; i < cols.Length; i++)
			{
				Unit colUnit = cols[i].GetComponent<Unit>();
				// Takes the first collider whose Unit type is in food, not the nearest, and the
				// timer is not advanced when a target is found.
				if(colUnit && food.Contains(colUnit.type))
				{
					target = colUnit;
					return;
				}
			}
			nextSearch = Time.time + searchDelta;
		}
	}
}
