/*
 * Plays a one-frame hit animation when anything enters its trigger, using hit_left for an object
 * named left and hit_right otherwise.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Reaction_HangingSign : MonoBehaviour {
	public Animator animator;
	void OnTriggerEnter()
	{
		if(gameObject.name == "left")
			StartCoroutine(PlayOneShot("hit_left"));
		else
			StartCoroutine(PlayOneShot("hit_right"));
	}
	public IEnumerator PlayOneShot(string paramName)
	{
		if(animator != null)
		{
			animator.SetBool(paramName, true);
			yield return null;
			animator.SetBool(paramName, false);
		}

	}
}
