/*
 * Drives a moving target's "move" animation from inspector speed and start offset, pulses a "hit"
 * parameter on collisions, and lets other code slow it to a third or restore it.
 */
using UnityEngine;
using System.Collections;

public class MovingHittableObject : MonoBehaviour {
	
	public Transform objectToParentProjectileTo;
	public Transform objectToParentCameraTo;
	public Animator animator;
	public float animSpeed;
	public float animStartingPercent;
	
	public float originalAnimSpeed;
	public Transform objectControlledByAnimationPosition;
	
	public void OnEnable()
	{
		animator.speed = animSpeed;
		animator.Play("move", 0, animStartingPercent);
		
		// Captured on enable, so slowing and resetting are both measured from this value and never
		// compound: from 3, a slow gives 1, and a second slow still gives 1.
		originalAnimSpeed = animSpeed;
	}
	
	public IEnumerator PlayOneShot(string paramName)
	{
	    if (animator != null)
		{
	        animator.SetBool(paramName, true);
	        // Holds the bool true for one frame only, so the Animator sees a single pulse rather
	        // than a state that stays set.
	        yield return null;
	        animator.SetBool(paramName, false);
	    }
	}

	void OnCollisionEnter ()
	{
		StartCoroutine(PlayOneShot("hit"));
	}
	
	public void SlowAnimationSpeedToOneThird()
	{
		animSpeed = originalAnimSpeed/3;
		animator.speed = animSpeed;
	}
	
	public void ResetAnimationSpeedToOriginal()
	{
		animSpeed = originalAnimSpeed;
		animator.speed = animSpeed;
	}
}
