// The online tests' kit: the server stand-in on a free loopback port and other phones as host processes, all killed at the end; every wait has a timeout.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

/// <summary>A process started by a test: its printed lines are kept; Dispose kills it and its children.</summary>
public sealed class Proc : IDisposable {
	readonly Process process;
	readonly StringBuilder output = new StringBuilder();

	/// <summary>Starts `dotnet DLL ARGS`, with PHOTON_SERVER set to server.</summary>
	public Proc(string dll, string args, string server) {
		ProcessStartInfo info = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet", "\"" + dll + "\" " + args) {
			RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false
		};
		if (server != null) info.Environment["PHOTON_SERVER"] = server;
		process = new Process { StartInfo = info };
		process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (output) output.AppendLine(e.Data); };
		process.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (output) output.AppendLine("stderr: " + e.Data); };
		process.Start();
		process.BeginOutputReadLine();
		process.BeginErrorReadLine();
	}

	public string Output {
		get { lock (output) return output.ToString(); }
	}

	/// <summary>Types the lines into the process.</summary>
	public void Send(params string[] lines) {
		lock (process) {
			try {
				foreach (string line in lines) process.StandardInput.WriteLine(line);
				process.StandardInput.Flush();
			} catch (Exception) {
				// it has ended
			}
		}
	}

	/// <summary>Waits until the process has printed the text, at most that many seconds; with show, asks it to show its screen ten times a second meanwhile.</summary>
	public string WaitFor(string text, double seconds, bool show = false) {
		Stopwatch clock = Stopwatch.StartNew();
		for (int i = 0; !Output.Contains(text); i++) {
			Assert.True(clock.Elapsed.TotalSeconds < seconds, "no \"" + text + "\" within " + seconds + " s; printed:\n" + Tail(Output));
			if (show && i % 2 == 0) Send("show");
			Thread.Sleep(50);
		}
		return Output;
	}

	/// <summary>The end of what was printed, without the radar's thermal marks.</summary>
	public static string Tail(string s) {
		s = Regex.Replace(s, @".*(/1\)""|radarArrow).*\n", "");
		return s.Length > 3000 ? s.Substring(s.Length - 3000) : s;
	}

	public void Dispose() {
		try {
			if (!process.HasExited) process.Kill(true);
			process.WaitForExit(5000);
		} catch (Exception) {
		}
		process.Dispose();
	}
}

/// <summary>A server stand-in on a free port, PHOTON_SERVER pointing this process at it, and other pilots as host processes.</summary>
public sealed class Online : IDisposable {
	static readonly DirectoryInfo bin = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
	readonly List<Proc> pilots = new List<Proc>();
	readonly List<string> files = new List<string>();
	public Proc server;
	public readonly string address;

	public Online() {
		// tests/bin/CONFIG/TFM beside stubs/PhotonServer/bin/CONFIG/TFM
		string root = bin.Parent.Parent.Parent.Parent.FullName;
		string dll = Path.Combine(root, "stubs", "PhotonServer", "bin", bin.Parent.Name, bin.Name, "PhotonServer.dll");
		server = new Proc(dll, "0", null);
		string printed;
		try {
			printed = server.WaitFor("\n", 20);
		} catch (Exception) {
			server.Dispose();
			throw;
		}
		int colon = printed.LastIndexOf(':', printed.IndexOf('\n'));
		address = "127.0.0.1:" + printed.Substring(colon + 1, printed.IndexOf('\n') - colon - 1).Trim();
		Environment.SetEnvironmentVariable("PHOTON_SERVER", address);
	}

	/// <summary>Another phone: the host at that scene with those prefs lines, given 5 s to go online, then the commands.</summary>
	public Proc Pilot(string scene, string[] prefs, params string[] commands) {
		string file = Path.Combine(Path.GetTempPath(), "pilot-" + Guid.NewGuid().ToString("N") + ".prefs");
		File.WriteAllLines(file, prefs);
		files.Add(file);
		Proc p = new Proc(Path.Combine(bin.FullName, "host.dll"), "--fast --scene " + scene + " --prefs \"" + file + "\"", address);
		pilots.Add(p);
		// offline a host waits for commands; once online it runs on by itself
		p.Send("wait 5");
		p.Send(commands);
		return p;
	}

	/// <summary>A pilot's prefs for a flight at Zeltweg in the ASK 21: online, race or not, and its name.</summary>
	public static string[] Flight(string name, bool race) {
		return new[] { "keyPlayOnline int 1", "keyCompetitionMode int " + (race ? 1 : 0), "keyPlayerName string " + name,
			"keyLocationName string Terrain_Zeltweg_Austria", "keyPlayerPrefabPathNetwork string glider_ASK21_net",
			"keyPlayerPrefabPathOffline string Prefabs/Aircrafts/glider_ASK21_player" };
	}

	public void StopServer() {
		server.Dispose();
	}

	public void Dispose() {
		foreach (Proc p in pilots) p.Dispose();
		server.Dispose();
		Environment.SetEnvironmentVariable("PHOTON_SERVER", null);
		foreach (string f in files) File.Delete(f);
	}

	/// <summary>Runs the in-process game a fifth of a second at a time until it prints the text (a show each time), at most that many seconds.</summary>
	public static string Until(Game game, string text, double seconds) {
		Stopwatch clock = Stopwatch.StartNew();
		StringBuilder seen = new StringBuilder();
		while (true) {
			string chunk = game.Run("wait 0.2", "show");
			seen.Append(chunk);
			if (chunk.Contains(text) || seen.ToString().Contains(text)) return seen.ToString();
			Assert.True(clock.Elapsed.TotalSeconds < seconds, "no \"" + text + "\" within " + seconds + " s; printed:\n" + Proc.Tail(game.Printed));
		}
	}
}
