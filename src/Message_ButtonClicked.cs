/*
 * Broadcasts a UI control and its mouse event arguments, tagged ButtonClicked, as soon as it is
 * constructed with them.
 */
using UnityEngine;

public class Message_ButtonClicked : Message {
	
	public dfControl control;
	public dfMouseEventArgs mouseEvent;
	
	public Message_ButtonClicked ()
	{
		
	}
	
	public Message_ButtonClicked (
		dfControl p_control,
		dfMouseEventArgs p_mouseEvent)
	{
		type = MessageType.ButtonClicked;
		control = p_control;
		mouseEvent = p_mouseEvent;
		SendBroadcast();
	}
}
