using System;
using System.IO;

/// <summary>
/// The start: runs the game and reads typed commands, one a line, from the file named as the
/// argument or from standard input, printing what each shows. Piped or file input is echoed.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
		bool echo = args.Length > 0 || Console.IsInputRedirected;
		HostSession session = new HostSession();
		string line;
		while (!session.HasQuit && (line = input.ReadLine()) != null)
		{
			if (echo && line.Trim().Length > 0) Console.WriteLine("> " + line);
			Console.Write(session.Do(line));
		}
		return 0;
	}
}
