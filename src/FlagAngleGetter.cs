/*
 * On start, sets the object's yaw to its parent's FlagAngleSetter flagAngle.
 */
using UnityEngine;

public class FlagAngleGetter : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		transform.eulerAngles=new Vector3(0.0f,gameObject.transform.parent.GetComponent<FlagAngleSetter>().flagAngle,0.0f);	
	}
}
