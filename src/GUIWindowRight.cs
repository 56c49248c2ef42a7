/*
 * Shows a chat log on the right half of the screen and toggles a subscription to
 * Message.Broadcast; while subscribed, each broadcast appends one line to the log.
 */
using UnityEngine;

public class GUIWindowRight : MonoBehaviour
{
	public bool isSubscribed
	{
		get
		{
			return mIsSubscribed;
		}
		set
		{
			mIsSubscribed = value;
			if(mIsSubscribed)
				Message.Broadcast += OnBroadcast;
			else
				Message.Broadcast -= OnBroadcast;
		}
	}
	private bool mIsSubscribed;
	
	/// <summary>
	/// Unsubscribing on destroy keeps the static event from holding a handler on this destroyed
	/// component.
	/// </summary>
	void OnDestroy()
	{
		Message.Broadcast -= OnBroadcast;
	}
	/// <summary>
	/// Static, so one log is shared by every instance of this component.
	/// </summary>
	private static string mChatLog = string.Empty;
	
	private void OnBroadcast( Message message)
	{
		switch(message.type)
		{
			case Message.MessageType.Player:
			{
				mChatLog += string.Format("{0} sent {1}\n", (message as MessagePlayer).playerID, message.text);
				break;	
			}
			case Message.MessageType.Text:
			{
				mChatLog += string.Format("{0}\n", message.text);
				break;	
			}
		}
	}
	
	void OnGUI () 
	{
		GUILayout.BeginArea( new Rect(Screen.width * 0.5f, 0, Screen.width * 0.5f, Screen.height));
		{
			if( GUILayout.Button(isSubscribed ? "Unsubscribe" : "Subscribe"))
			{
				isSubscribed = !isSubscribed;
			}
			
			GUILayout.TextArea(mChatLog);
		}
		GUILayout.EndArea();
	}
}
