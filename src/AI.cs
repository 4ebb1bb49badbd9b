/*
 * Base class for creature AI that caches the Transform in Awake and leaves Unity callbacks
 * overridable.
 */
using UnityEngine;

public class AI : MonoBehaviour 
{
	[HideInInspector]
	public Transform tr;
	
	public float viewRange;
	
	public Unit target;

	public virtual void Awake()
	{
		tr = transform;
	}

	public virtual void Start () 
	{
	
	}

	public virtual void Update () 
	{
	
	}

	public virtual void FixedUpdate () 
	{
	
	}
}
