/*
 * Announces a fired arrow: the four-argument constructor only sets type ArrowFired and broadcasts,
 * storing none of its arguments.
 */
using UnityEngine;

public class Message_ArrowFired : Message {
	
	public int levelState;
	
	public Message_ArrowFired ()
	{
		
	}
	
	public Message_ArrowFired (
		int p_projectileType,
		Vector3 p_force, 
		Vector3 p_startingPos,
		Quaternion p_startingRot)
	{
		type = MessageType.ArrowFired;
		SendBroadcast();
	}
}
