/*
 * Broadcasts the prefs index of a deleted player, tagged PlayerDeletedFromPrefs, when constructed
 * with that index.
 */
using UnityEngine;

public class Message_PlayerDeletedFromPrefs : Message {
	
	public int indexOfPlayerInPrefs;
	
	public Message_PlayerDeletedFromPrefs ()
	{
		
	}
	
	public Message_PlayerDeletedFromPrefs (
		int p_index)
	{
		type = MessageType.PlayerDeletedFromPrefs;
		indexOfPlayerInPrefs = p_index;
		SendBroadcast();
	}
}
