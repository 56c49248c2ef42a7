/*
 * Plays a flag's hit animation on its first collision, then disables the box collider until the
 * object is re-enabled, which resets both.
 */
using UnityEngine;

public class Reaction_Flag : MonoBehaviour {
	public Animator animator;

	private BoxCollider boxCollider;
	// Use this for initialization
	void OnEnable () {
		boxCollider = GetComponent<BoxCollider>();
		animator.SetBool("hit", false);
		boxCollider.enabled = true;
	}
	void OnCollisionEnter(Collision collision) {
		animator.SetBool("hit", true);
		boxCollider.enabled = false;
		}
}
