/*
 * Turns mouse movement into a clamped local rotation of this transform. Update decides each frame
 * whether input is read, by default only while the left button is held, and Update_MouseRotation
 * adds scaled axis deltas to stored angles, clamps them and writes localEulerAngles, so the angles
 * persist between drags.
 */
using UnityEngine;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLookRestricted : MonoBehaviour{
	
	public enum RotationAxes 
	{
		MouseXAndY = 0,
		MouseX = 1,
		MouseY = 2
	}
	
	public RotationAxes axes = RotationAxes.MouseXAndY;
	public float sensitivityX = 5f;
	public float sensitivityY = 5f;
	
	public float minimumX = -15f;
	public float maximumX = 45f;
	
	public float minimumY = -20f;
	public float maximumY = 20f;
	
	float rotationX = 0F;
	float rotationY = 0F;
	
	public bool onlyWhenMouseIsDown = true;
	public bool updateMouseNow = false;
	
	void Update ()
	{
		// updateMouseNow is public, but it is recomputed every frame, so a value set from outside
		// is overwritten.
		updateMouseNow = true;
		
		if(onlyWhenMouseIsDown && Input.GetMouseButton(0) == false)
		{
			updateMouseNow = false;
		}
		
		if(updateMouseNow)
		{
			Update_MouseRotation();
		}
	}
	
	void Start ()
	{
		// Make the rigid body not change rotation
	   	if (rigidbody)
			rigidbody.freezeRotation = true;
	}
	
	void Update_MouseRotation ()
	{
		if (axes == RotationAxes.MouseXAndY)
		{
			// Horizontal mouse drives yaw through rotationY; for example 18 plus a delta of 0.6
			// times 5 gives 21, which clamps to 20.
			rotationY += Input.GetAxis("Mouse X") * sensitivityY;
			rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
			
			rotationX += Input.GetAxis("Mouse Y") * sensitivityX;
			rotationX = Mathf.Clamp (rotationX, minimumX, maximumX);
			
			// Pitch is negated so that moving the mouse up tilts the view up.
			transform.localEulerAngles = new Vector3(-rotationX, rotationY, 0);
		}
		else if (axes == RotationAxes.MouseX)
		{
			// MouseX mode reads the vertical axis and changes pitch only; the else branch reads
			// the horizontal axis and changes yaw only.
			rotationX += Input.GetAxis("Mouse Y") * sensitivityX;
			rotationX = Mathf.Clamp (rotationX, minimumX, maximumX);
			
			transform.localEulerAngles = new Vector3(-rotationX, 0, 0);
		}
		else
		{
			rotationY += Input.GetAxis("Mouse X") * sensitivityY;
			rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
			
			transform.localEulerAngles = new Vector3(0, rotationY, 0);
		}
	}
}
