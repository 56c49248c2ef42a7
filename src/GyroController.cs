using UnityEngine;

/// <summary>
/// Gyroscope aiming for the ArrowBot: while attached, ArrowBotControls calls OnControlledUpdate
/// each aiming frame and the object turns as the device has turned since AttachGyro. Detaching
/// freezes the aim for the shot.
/// </summary>
public class GyroController : MonoBehaviour
{
	bool gyroAttached = false;
	
	/// <summary>
	/// The inverse of the device attitude when the gyro was attached, so aim starts there.
	/// </summary>
	Quaternion referenceRotation = Quaternion.identity;
	
	public bool IsGyroAttached()
	{
		return gyroAttached;
	}
	
	public void AttachGyro()
	{
		referenceRotation = Quaternion.Inverse(ConvertRotation(Input.gyro.attitude));
		gyroAttached = true;
	}
	
	public void DetachGyro()
	{
		gyroAttached = false;
	}
	
	public void ResetCameraRotation()
	{
		transform.localRotation = Quaternion.identity;
	}
	
	public void OnControlledUpdate()
	{
		if(!gyroAttached)
		{
			return;
		}
		
		transform.localRotation = referenceRotation * ConvertRotation(Input.gyro.attitude);
	}
	
	/// <summary>
	/// The device attitude is right-handed and Unity is left-handed, so z and w change sign.
	/// </summary>
	static Quaternion ConvertRotation(Quaternion q)
	{
		return new Quaternion(q.x, q.y, -q.z, -q.w);
	}
}
