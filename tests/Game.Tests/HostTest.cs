using System;
using System.IO;
using System.Linq;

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

	protected static int Count(string text, string part)
	{
		return text.Split('\n').Count(line => line.Contains(part));
	}
}
