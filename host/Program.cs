// The host's start: `dotnet run --project host [-- --scene NAME] [--prefs FILE] [--fast]`, then one command a line on standard input; online, the game runs on between commands.
using System;
using System.Collections.Concurrent;
using System.Threading;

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
		// each start draws other numbers, as Unity's Random does
		UnityEngine.Random.seed = Environment.TickCount;
		// the typed lines are read on their own thread, so that a phone online goes on in real time between commands
		BlockingCollection<string> lines = new BlockingCollection<string>();
		new Thread(() => {
			string typed;
			while ((typed = Console.ReadLine()) != null) lines.Add(typed);
			lines.CompleteAdding();
		}) { IsBackground = true }.Start();
		string line;
		while (!phone.quit) {
			if (PhotonNetwork.connectionState == ConnectionState.Disconnected) {
				if (!lines.TryTake(out line, Timeout.Infinite)) break;
				phone.Run(line);
			} else if (lines.TryTake(out line)) {
				phone.Run(line);
			} else if (lines.IsCompleted) {
				break;
			} else {
				phone.Frame();
			}
		}
		phone.Quit();
		return 0;
	}
}
