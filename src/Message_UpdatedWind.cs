/*
 * Broadcasts a wind vector tagged UpdatedWind when constructed with that vector.
 */
using UnityEngine;

public class Message_UpdatedWind : Message {
	
	public Vector3 windVector3;
	
	public Message_UpdatedWind ()
	{
		
	}
	
	public Message_UpdatedWind (
		Vector3 p_windVector3)
	{
		type = MessageType.UpdatedWind;
		windVector3 = p_windVector3;
		SendBroadcast();
	}
}
