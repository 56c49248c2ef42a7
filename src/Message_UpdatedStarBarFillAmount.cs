/*
 * Broadcasts a float fill amount tagged UpdatedStarBarFillAmount when constructed with that value.
 */
using UnityEngine;

public class Message_UpdatedStarBarFillAmount : Message {
	
	public float fillAmount;
	
	public Message_UpdatedStarBarFillAmount ()
	{
		
	}
	
	public Message_UpdatedStarBarFillAmount (
		float p_fillAmount)
	{
		type = MessageType.UpdatedStarBarFillAmount;
		fillAmount = p_fillAmount;
		SendBroadcast();
	}
}
