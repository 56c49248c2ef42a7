using UnityEngine;

/// <summary>
/// Turns smoothly toward the target each frame; moveSpeed scales how much of the remaining angle is
/// covered per second.
/// </summary>
public class LookAtTarget : MonoBehaviour {
	
	public Transform target; 
	
	public float moveSpeed = 3;
	
	public bool useLookAtTarget = true;
	
	void Update ()
	{
		// Leaves rotation untouched so another script can steer this transform instead.
		if(!useLookAtTarget) return;
		
		// Rotate the camera every frame so it keeps looking at the target 
		if(target.position-transform.position != Vector3.zero)
		{
			// LookRotation of a zero vector is undefined, which is why the equal-position case is
			// skipped above.
			Quaternion rotation = Quaternion.LookRotation(target.position - transform.position); 
			transform.rotation = Quaternion.Lerp(transform.rotation, rotation, Time.deltaTime * moveSpeed);
		}
	}
}
