/*
 * Moves the object forward by speed units each rendered frame.
 */
using UnityEngine;

public class BulletTrail : MonoBehaviour
{
	public float speed;
	void Start () 
	{
	}
		
	void Update () 
	{
	    transform.position += transform.forward * speed;
	}
}
