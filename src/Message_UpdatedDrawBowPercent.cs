/*
 * Broadcasts a float draw-bow percentage tagged UpdatedDrawBowPercent when constructed with that
 * value.
 */
using UnityEngine;

public class Message_UpdatedDrawBowPercent : Message {
	
	public float drawBowPercent;
	
	public Message_UpdatedDrawBowPercent()
	{
		
	}
	
	public Message_UpdatedDrawBowPercent(
		float p_drawBowPercent)
	{
		type = MessageType.UpdatedDrawBowPercent;
		drawBowPercent = p_drawBowPercent;
		SendBroadcast();
	}
}
