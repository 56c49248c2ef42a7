/*
 * Mirrors Unity's log output into a rich-text label while enabled, keeping only the newest
 * entries. Each message is wrapped in a colored paragraph, exceptions also add their stack trace
 * as a preformatted block, and warnings are dropped. After each message the whole queue is
 * re-joined into the label text, which then scrolls to the bottom.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

[RequireComponent(typeof(dfRichTextLabel))]
public class InGameDebug : MonoBehaviour
{
	private StringBuilder strBuild;
	private dfRichTextLabel ourLabel;
	private Queue<string> myLogQueue = new Queue<string>();
	private string output = string.Empty;
	public string stack = string.Empty;
	public int maxLines = 30;

	public string ConsoleText { get { return strBuild.ToString(); } }

	void Awake()
	{
		ourLabel = GetComponent<dfRichTextLabel>();
		strBuild = new StringBuilder(maxLines * 200);
	}
	
	void OnEnable() { Application.RegisterLogCallback(HandleLog); }
	void OnDisable() { Application.RegisterLogCallback(null); }

	public void HandleLog(string logString, string stackTrace, LogType type)
	{
		output = logString;
		stack = stackTrace;

		string Source = "\n [" + type + "] : " + output;
		string Color;
		switch(type)
		{
			case LogType.Error:
			Color = "red";
			break;
			
			case LogType.Exception:
			Color = "orange";
			break;
			
			case LogType.Warning:
			return;
			
			default:
			Color = "white";
			break;
		}
		
		myLogQueue.Enqueue("<p style=\"color: " + Color + "\">" + Source + "</p>");

		if (type == LogType.Exception)
		{
			Source = "\n<pre style=\" margin: 25px; size: 16\">" + stackTrace + "</pre>";
			myLogQueue.Enqueue(Source);
		}

		// The cap counts queue entries, not messages: an exception uses two, so 30 lines hold at
		// most 15 exceptions.
		while (myLogQueue.Count > maxLines)
		{ myLogQueue.Dequeue(); }
		
		strBuild.Length = 0;
		foreach (string st in myLogQueue)
		{	strBuild.Append(st); }

		ourLabel.Text = ConsoleText;
		
		ourLabel.ScrollToBottom();
	}
}
