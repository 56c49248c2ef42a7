/*
 * Its only constructor sets StartGame and broadcasts, so every instantiation sends it.
 */
using UnityEngine;

public class Message_StartGame : Message {
	
	public Message_StartGame ()
	{
		type = MessageType.StartGame;
		SendBroadcast();
	}
}
