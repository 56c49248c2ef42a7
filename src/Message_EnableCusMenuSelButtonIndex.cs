/*
 * Broadcasts a selected button index tagged EnableCusMenuSelButtonIndex when built with the index;
 * the parameterless constructor sends nothing.
 */
using UnityEngine;

public class Message_EnableCusMenuSelButtonIndex : Message {
	
	public int selectedButtonIndex;
	
	public Message_EnableCusMenuSelButtonIndex ()
	{
		
	}
	
	public Message_EnableCusMenuSelButtonIndex (
		int p_selectedButtonIndex)
	{
		type = MessageType.EnableCusMenuSelButtonIndex;
		selectedButtonIndex = p_selectedButtonIndex;
		SendBroadcast();
	}
}
