/*
 * Drives a wandering deer each LateUpdate. It turns toward a random point, which is renewed every
 * ten seconds or when the deer is hit. It idles near that point or walks toward it, runs while a
 * target is within viewRange, and forgets the target beyond that range. It jumps at blocked
 * terrain ahead and falls over as a physics body once its hp reaches zero. Movement comes from
 * setting the animator's Speed and the FPS input direction, always forward relative to its own
 * facing.
 */
using UnityEngine;

public class AI_deer : AI
{
	Unit unit;

	public float rotationSpeed = 1;
	Vector3 point;
	float nextRandRot;
	float randRotDelta = 10;
	bool dead;
	
	public override void Awake ()
	{
		base.Awake ();
		unit = GetComponent<Unit>();
	}
	
	/// <summary>
	/// Any hit picks a fresh wander point at once and restarts the ten-second timer.
	/// </summary>
	void ReceiveDamage(float damage, Unit sender)
	{
		RandDirection();
	}
	
	public void LateUpdate()
	{
		CollisionAvoidance();
		Rotate();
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
		if(target)
		{
			if((target.transform.position - tr.position).magnitude < viewRange)
			{
				RunAway();
			}
		}
		if(target)
		{
			if((target.transform.position - tr.position).magnitude > viewRange)
			{
				target = null;
			}
		}
		if(unit.hp <= 0 && !dead)
		{
			Dead();
			dead = true;
		}
	}
	
	void Dead()
	{
		Destroy(GetComponent<FPSInputController>());
		Destroy(GetComponent<CharacterMotor>());
		Destroy(GetComponent<CharacterController>());
		if(GetComponent<Animator>())
		{
			GetComponent<Animator>().enabled = false;
		}
		// Rolls 90 degrees about Z so the body lies on its side before a Rigidbody takes over.
		tr.Rotate(new Vector3(0, 0, 90));
		GetComponent<BoxCollider>().enabled = true;
		gameObject.AddComponent<Rigidbody>();
		enabled = false;
	}
	
	public void Rotate()
	{
		if(Time.time > nextRandRot)
		{
			RandDirection();
		}
		tr.rotation = Quaternion.Lerp(tr.rotation, Quaternion.LookRotation(new Vector3(point.x, tr.position.y, point.z) - tr.position), rotationSpeed * Time.deltaTime);
	}
	
	void RandDirection()
	{
		// insideUnitSphere includes height, but Rotate flattens the point to the deer's own y, so
		// only x and z steer.
		point = transform.position + Random.insideUnitSphere * 100;
		nextRandRot = Time.time + randRotDelta;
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

	public void RunAway()
	{
		unit.anim.animator.SetFloat("Speed", 0.99f, 1f, Time.deltaTime);
		unit.anim.fps.directionVector = Vector3.forward * 1f;
	}
	
	public void CollisionAvoidance()
	{
		RaycastHit hit;
		if(Physics.Raycast(tr.position + Vector3.up * 0.02f + tr.forward * 0.5f, tr.forward, out hit, 1.5f, 1 << LayerMask.NameToLayer("Chunk")))
		{
			if(hit.collider.gameObject.layer == LayerMask.NameToLayer("Chunk"))
			{
				unit.anim.fps.Jump(false);
			}
		}
	}
}
