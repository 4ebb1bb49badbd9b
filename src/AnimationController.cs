/*
 * Caches the movement controller and Animator, refreshing base-layer state each Update so AI can
 * check the current animation.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour 
{
	public FPSInputController fps;
	public Animator animator;
	public AnimatorStateInfo currState;
	
	public virtual void Awake()
	{
		fps = GetComponent<FPSInputController>();
		animator = GetComponent<Animator>();
	}
	
	public virtual void Update()
	{
		currState = animator.GetCurrentAnimatorStateInfo(0);
	}
}
