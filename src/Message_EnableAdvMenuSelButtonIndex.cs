/*
 * Broadcasts a selected button index tagged EnableAdvMenuSelButtonIndex when built with the index;
 * the parameterless constructor sends nothing.
 */
using UnityEngine;

public class Message_EnableAdvMenuSelButtonIndex : Message {
	
	public int selectedButtonIndex;
	
	public Message_EnableAdvMenuSelButtonIndex ()
	{
		
	}
	
	public Message_EnableAdvMenuSelButtonIndex (
		int p_selectedButtonIndex)
	{
		type = MessageType.EnableAdvMenuSelButtonIndex;
		selectedButtonIndex = p_selectedButtonIndex;
		SendBroadcast();
	}
}
