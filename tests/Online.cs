// The online tests' kit: the server stand-in on a free loopback port and other phones as host processes, all killed at the end; every wait has a timeout.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>A process started by a test: its printed lines are kept; Dispose kills it and its children.</summary>
public sealed class Proc : IDisposable {
	readonly Process process;
	readonly List<string> lines = new List<string>();
	readonly Dictionary<string, int> looked = new Dictionary<string, int>();
	Timer watch;

	/// <summary>Starts `dotnet DLL ARGS`, with PHOTON_SERVER set to server.</summary>
	public Proc(string dll, string args, string server) {
		ProcessStartInfo info = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet", "\"" + dll + "\" " + args) {
			RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false
		};
		if (server != null) info.Environment["PHOTON_SERVER"] = server;
		process = new Process { StartInfo = info };
		process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (lines) lines.Add(e.Data); };
		process.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (lines) lines.Add("stderr: " + e.Data); };
		process.Start();
		process.BeginOutputReadLine();
		process.BeginErrorReadLine();
	}

	public string Output {
		get { lock (lines) return string.Join("\n", lines) + "\n"; }
	}

	/// <summary>Whether it has printed a line with the text; each call looks only at the lines printed since the last one for that text.</summary>
	public bool Has(string text) {
		lock (lines) {
			int from;
			looked.TryGetValue(text, out from);
			while (from < lines.Count && !lines[from].Contains(text)) from++;
			looked[text] = from;
			return from < lines.Count;
		}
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

	/// <summary>From now on asks it to show its screen ten times a second, so that a text shown briefly is seen.</summary>
	public void Watch() {
		watch = new Timer(_ => Send("show"), null, 0, 100);
	}

	/// <summary>Waits until the process has printed the text, at most that many seconds; with show, asks it to show its screen ten times a second meanwhile.</summary>
	public string WaitFor(string text, double seconds, bool show = false) {
		Stopwatch clock = Stopwatch.StartNew();
		for (int i = 0; !Has(text); i++) {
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
		if (watch != null) watch.Dispose();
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
			printed = server.WaitFor("listening on", 20);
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

	/// <summary>Runs the in-process game a frame at a time until it prints the text or draws it in the GUI, at most that many seconds.</summary>
	public static string Until(Game game, string text, double seconds) {
		return Until(game, chunk => chunk.Contains(text) || GUI.lastFrame.Exists(r => r.ToString().Contains(text)), seconds, "\"" + text + "\"");
	}

	/// <summary>Runs the in-process game a frame at a time (a show every tenth frame) until done holds for what it printed then, at most that many seconds; returns all it printed.</summary>
	public static string Until(Game game, Func<string, bool> done, double seconds, string what) {
		Stopwatch clock = Stopwatch.StartNew();
		StringBuilder seen = new StringBuilder();
		for (int i = 1; ; i++) {
			string chunk = i % 10 == 0 ? game.Run("wait 0.02", "show") : game.Run("wait 0.02");
			seen.Append(chunk);
			if (done(chunk)) return seen.ToString();
			Assert.True(clock.Elapsed.TotalSeconds < seconds, "no " + what + " within " + seconds + " s; printed:\n" + Proc.Tail(game.Printed));
		}
	}
}
