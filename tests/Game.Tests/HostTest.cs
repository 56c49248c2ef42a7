using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>A test played through the host as one app start, on its own prefs file.</summary>
public abstract class HostTest : IDisposable
{
	protected readonly string prefs = Path.GetTempFileName();
	protected HostSession session;

	protected HostTest()
	{
		session = new HostSession(prefs);
	}

	public void Dispose()
	{
		File.Delete(prefs);
	}

	/// <summary>Runs the typed commands and returns what they printed.</summary>
	protected string Do(params string[] commands)
	{
		string printed = "";
		foreach (string command in commands) printed += session.Do(command);
		return printed;
	}

	/// <summary>Draws the bow fully, aims by yaw and pitch (degrees; a full draw turns 0.6 degree per unit moved, at most 5 a frame), lets go.</summary>
	protected string Shoot(float yaw, float pitch)
	{
		List<string> commands = new List<string> { "press hud_Button_DrawBow", "wait 1" };
		while (Math.Abs(yaw) > 1e-4f || Math.Abs(pitch) > 1e-4f)
		{
			float y = Mathf.Clamp(yaw, -5f, 5f), p = Mathf.Clamp(pitch, -5f, 5f);
			commands.Add(FormattableString.Invariant($"move {y / 0.6f} {p / 0.6f}"));
			yaw -= y;
			pitch -= p;
		}
		commands.Add("release");
		return Do(commands.ToArray());
	}

	protected static int Count(string text, string part)
	{
		return text.Split('\n').Count(line => line.Contains(part));
	}
}
