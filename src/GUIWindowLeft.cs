/*
 * Draws two buttons on the left half of the screen that create messages.
 */
using UnityEngine;

public class GUIWindowLeft : MonoBehaviour
{
	void OnGUI () 
	{
		GUILayout.BeginArea( new Rect(0, 0, Screen.width * 0.5f, Screen.height));
		{
			if( GUILayout.Button("Send Generic Message"))
			{
				new Message("Some Random Message");
			}
			
			if( GUILayout.Button("Send New Player Message"))
			{
				// Integer Random.Range excludes its maximum, so IDs run from 1 to 65534.
				new MessagePlayer(Random.Range(1, 65535), "Hello From Me");
			}
		}
		GUILayout.EndArea();
	}
}
