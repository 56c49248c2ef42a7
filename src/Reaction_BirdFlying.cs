/*
 * Moves a bird's animator one way: from idle, to flying after StartFlying, to hit on a collision
 * while flying. Entering sky_trigger deactivates the bird, and ground_trigger freezes its
 * animation and disables its sphere collider.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Reaction_BirdFlying : MonoBehaviour {
	private Animator animator;

	private bool isFlying;
	private bool isAlive;
	// Use this for initialization
	void OnEnable () {
		isFlying = false;
		isAlive = true;

		if(animator == null)
		{
			animator = GetComponent<Animator>();
		}
	}
	public void OnTriggerEnter(Collider collider)
	{	
		if(collider.name == "sky_trigger")
		{
			gameObject.SetActive(false);
		}
		else if(collider.name == "ground_trigger")
		{
			animator.speed = 0;
			GetComponent<SphereCollider>().enabled = false;
		}
	}
	public void StartFlying()
	{
		if(isAlive && isFlying == false)
		{
			isFlying = true;
			animator.SetBool("fly_out", true);
		}
	}
	/// <summary>
	/// Both flags go false, so a hit bird ignores later collisions and StartFlying until OnEnable
	/// resets it.
	/// </summary>
	public void OnCollisionEnter()
	{
		if(isFlying && isAlive)
		{
			isFlying = false;
			isAlive = false;

			animator.SetBool("fly_out", false);
			animator.SetBool("hit", true);
		}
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
