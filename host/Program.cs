// The host's start: `dotnet run --project host [-- --scene NAME] [--prefs FILE] [--fast]`, then one command a line on standard input.
using System;

public static class Program {
	public static int Main(string[] args) {
		string scene = "intro";
		string prefs = null;
		bool fast = false;
		for (int i = 0; i < args.Length; i++) {
			if (args[i] == "--scene" && i + 1 < args.Length) scene = args[++i];
			else if (args[i] == "--prefs" && i + 1 < args.Length) prefs = args[++i];
			else if (args[i] == "--fast") fast = true;
		}
		Phone phone = new Phone(Console.Out, fast, prefs);
		phone.Boot(scene);
		string line;
		while (!phone.quit && (line = Console.ReadLine()) != null) {
			phone.Run(line);
		}
		phone.Quit();
		return 0;
	}
}
