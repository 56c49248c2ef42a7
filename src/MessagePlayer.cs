/*
 * A message carrying a player ID; the two-argument constructor sets its type and broadcasts
 * immediately.
 */
using UnityEngine;

public class MessagePlayer : Message
{
	public int playerID;
	
	public MessagePlayer() {}
	
	public MessagePlayer( int playerID, string text)
	{
		this.type = Message.MessageType.Player;
		this.playerID = playerID;
		this.text = text;
		
		SendBroadcast();
	}
}
