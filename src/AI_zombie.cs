/*
 * Drives a zombie from FixedUpdate. Every searchDelta seconds it retargets to the nearest
 * Player-type Unit within viewRange, then turns toward it at a capped rate and walks forward. When
 * close and facing the target, it plays Attack. A target that is far away or dead is dropped,
 * which stops the zombie, and once its own Unit is dead it removes this component.
 */
using UnityEngine;

public class AI_zombie : AI 
{	
	public Unit unit;
	Vector3 dir;
	
	public float rotationSpeed = 5;
	public float attackDelta = 1;
	float nextAttack;
	public float destroyDistance;
	
	public float attackDamage;
	public float attackDistance;

	float nextSearch;
	public float searchDelta;

	public override void Awake ()
	{
		base.Awake ();
		unit = GetComponent<Unit>();
	}

	public override void FixedUpdate()
	{
		base.FixedUpdate();

		if(unit.isDead)
		{
			// Removing the component stops all later ticks, and the return skips the rest of this
			// one.
			Destroy(this);
			return;
		}
		
		CollisionAvoidance();
		
		if(target)
		{
			if((target.transform.position - tr.position).magnitude > viewRange)
			{
				target = null;
			}
		}
		
		if(nextSearch < Time.time)
		{
			// Search replaces the current target outright, so the old target is cleared if no
			// player is in range now.
			target = Search();
			nextSearch = Time.time + searchDelta;
		}
		if(target)
		{
			if(target.isDead)
			{
				target = null;
				return;
			}
			Rotate(target.transform.position);
			Vector3 toTarget = target.transform.position - tr.position;
			if((target.transform.position - tr.position).magnitude < attackDistance)
			{
				if(Vector3.Angle(transform.forward, new Vector3(toTarget.x, tr.forward.y, toTarget.z)) < 20)
				{
					Attack();
					unit.anim.fps.directionVector = Vector3.zero;
				}
                        else
                        {
						Move(target.transform.position);
                        }
            }
            else
            {
				Move(target.transform.position);
            }
		}
		else
		{
			unit.anim.fps.directionVector = Vector3.zero;
		}
	}
	
	public void Move(Vector3 point)
	{
		unit.anim.fps.directionVector = Vector3.forward;
	}
	
	public void Rotate(Vector3 point)
	{
		// RotateTowards caps turning at rotationSpeed degrees per second, unlike the Lerp used by
		// the wolf and deer.
		tr.rotation = Quaternion.RotateTowards(tr.rotation, Quaternion.LookRotation(new Vector3(point.x, tr.position.y, point.z) - tr.position), rotationSpeed * Time.deltaTime);
	}
	
	public void Attack()
	{
		if(nextAttack < Time.time)
		{
			RaycastHit hit;
			if(Physics.SphereCast(unit.transform.position, 1f, unit.transform.forward, out hit, viewRange))
			{
				// The cast must hit something whose hierarchy root holds the target's Unit, and
				// the cooldown still starts on a miss.
				if(hit.collider.transform.root.childCount > 0)
				{
					Unit u = hit.collider.transform.root.GetComponentInChildren<Unit>();
					if(u == target)
					{
						if(!unit.anim.currState.IsName("Attack"))
						{
							unit.anim.animator.Play("Attack");
						}
					}
				}
			}
			nextAttack = Time.time + attackDelta;
		}
	}
	
	public void CollisionAvoidance()
	{
		RaycastHit hit;
		if(Physics.Raycast(tr.position, tr.forward, out hit, 1))
		{
			if(hit.collider.gameObject.layer == LayerMask.NameToLayer("Ground"))
			{
				unit.anim.fps.Jump(true);
			}
		}
	}
	
	public Unit Search()
	{
		Collider[] cols = Physics.OverlapSphere(tr.position, viewRange);
		float minDist = float.MaxValue;
		int index = 0;
		for(int i = 0; i < cols.Length; i++)
		{
			Unit colUnit = cols[i].GetComponent<Unit>();
			if(colUnit)
			{
				if(colUnit.type == Unit.UnitType.Player)
				{
					// Squared distances order the same as true ones without a square root. If
					// minDist stays at MaxValue, no player was found, so index 0 is never returned
					// by mistake.
					float dist = (colUnit.transform.position - tr.position).sqrMagnitude;
					if(dist < minDist)
					{
						index = i;
						minDist = dist;
					}
				}
			}
		}
		if(minDist < float.MaxValue)
		{
			return cols[index].GetComponent<Unit>();
		}
		return null;
	}
}
