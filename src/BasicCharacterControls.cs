/*
 * Pushes the rigidbody with WASD forces scaled by frame time, and ignores all input while the
 * assigned cutscene is playing.
 */
using UnityEngine;

public class BasicCharacterControls : MonoBehaviour
{
	public JaltaVan.USSequencer cutscene;
	public float strength = 10f;
	
	void Update ()
	{
		// With no cutscene assigned, input always applies.
		if(cutscene && cutscene.IsPlaying)
			return;
		
		var actionStrength = strength * Time.deltaTime;
				
		if(Input.GetKey(KeyCode.W))
		{
			rigidbody.AddRelativeForce(-actionStrength, 0, 0);
		}
		
		if(Input.GetKey(KeyCode.S))
		{
			rigidbody.AddRelativeForce(actionStrength, 0, 0);
		}
		
		if(Input.GetKey(KeyCode.A))
		{
			rigidbody.AddRelativeForce(0, 0, -actionStrength);
		}
		
		if(Input.GetKey(KeyCode.D))
		{
			rigidbody.AddRelativeForce(0, 0, actionStrength);
		}
	}
}
