/*
 * Broadcasts a string tagged ShowCenteredText as soon as it is constructed with the text.
 */
using UnityEngine;

public class Message_ShowCenteredText : Message {
	
	public string textToShow;
	
	public Message_ShowCenteredText ()
	{
		
	}
	
	public Message_ShowCenteredText (
		string p_textToShow)
	{
		type = MessageType.ShowCenteredText;
		textToShow = p_textToShow;
		SendBroadcast();
	}
}
