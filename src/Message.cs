/*
 * Carries typed messages over one static event: each constructor that takes data sets the type,
 * fills fields and raises Broadcast at once, so creating the object is sending it.
 */
using UnityEngine;
using System;

public class Message
{
	public enum MessageType
	{
		Text,
		Player,
		SetLevelState,
		ArrowFired,
		StartGame,
		ButtonClicked,
		ShowCenteredText,
		PlayerDeletedFromPrefs,
		UpdatedDrawBowPercent,
		UpdatedWind,
		AddColliderToListOfTargets,
		UpdatedStarBarFillAmount,
		EnableAdvMenuSelButtonIndex,
		EnableCusMenuSelButtonIndex
	}
	
	public MessageType type;
	public string text;
	
	/// <summary>
	/// Sets no type, so type keeps its default Text, and it does not broadcast.
	/// </summary>
	public Message ()
	{
		
	}
	
	public Message (string text)
	{
		type = MessageType.Text;
		this.text = text;
		SendBroadcast();
	}

	
	/// <summary>
	/// Static and shared by all subclasses, so every subscriber gets every message and has to check
	/// type before casting.
	/// </summary>
	public static event Action<Message> Broadcast;
	
	protected void SendBroadcast ()
	{
		if (Broadcast != null)
			Broadcast (this);
	}
}
