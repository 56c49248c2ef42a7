/*
 * Broadcasts an integer level state tagged SetLevelState when constructed with the state value.
 */
using UnityEngine;

public class Message_SetLevelState : Message {
	
	public int levelState;
	
	public Message_SetLevelState ()
	{
		
	}
	
	public Message_SetLevelState (
		int p_levelState)
	{
		type = MessageType.SetLevelState;
		levelState = p_levelState;
		SendBroadcast();
	}
}
