// The start: runs the game in a console, reading one command a line from standard input.
using System;

public static class Program
{
	public static int Main(string[] args)
	{
		GameHost.Options options = new GameHost.Options();
		// Options that take a value read the next argument and step past it; int.Parse throws on a
		// seed that is not a number.
		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i])
			{
				case "--prefs": options.PrefsPath = args[++i]; break;
				case "--seed": options.Seed = int.Parse(args[++i]); break;
				case "--platform": options.Platform = args[++i]; break;
				case "--debug-gui": options.ShowDebugGUI = true; break;
				case "--log": options.LogPath = args[++i]; break;
				// An unknown argument prints usage and exits with code 2 before the host starts.
				default:
					Console.Error.WriteLine("usage: Host [--prefs FILE] [--seed N] [--platform IPhonePlayer|OSXEditor|WindowsEditor] [--debug-gui] [--log FILE]");
					return 2;
			}
		}
		GameHost host = new GameHost();
		host.Start(options);
		string line;
		// End of input gives null and ends the loop as "quit" does; either way Quit runs.
		while ((line = Console.ReadLine()) != null)
		{
			if (line.Trim() == "quit")
				break;
			string output = host.Execute(line);
			if (output.Length > 0)
				Console.Write(output);
			Console.Out.Flush();
		}
		host.Quit();
		return 0;
	}
}
