/*
 * On its first collision after enabling, tells the assigned bird to start flying; later collisions
 * do nothing until it is re-enabled.
 */
using UnityEngine;

public class Reaction_TreeCanopy : MonoBehaviour {
	public GameObject birdToFly;
	private bool hitOnce;

	void OnEnable()
	{
		hitOnce = false;
		}

	public void OnCollisionEnter()
	{
		if(birdToFly != null && hitOnce == false)
		{
			hitOnce = true;
			birdToFly.GetComponent<Reaction_BirdFlying>().StartFlying();
		}
	}
}
