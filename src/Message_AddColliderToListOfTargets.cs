/*
 * Broadcasts a BoxCollider tagged AddColliderToListOfTargets the moment the one-argument
 * constructor runs.
 */
using UnityEngine;

public class Message_AddColliderToListOfTargets : Message {
	
	public BoxCollider boxCollider;
	
	public Message_AddColliderToListOfTargets ()
	{
		
	}
	
	public Message_AddColliderToListOfTargets (BoxCollider p_boxCollider)
	{
		type = MessageType.AddColliderToListOfTargets;
		boxCollider = p_boxCollider;
		SendBroadcast();
	}
}
