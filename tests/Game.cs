// The tests' hand on the host: boots a phone at a scene (with an optional prefs file), types commands and reads what it printed.
using System;
using System.IO;
using System.Text;
using UnityEngine;

public sealed class Game : IDisposable {
	readonly StringWriter output = new StringWriter();
	readonly string prefsPath;
	public readonly Phone phone;

	/// <summary>Starts the host at the scene; prefs lines ("KEY int|float|string VALUE") are written to its prefs file first.</summary>
	public Game(string scene, params string[] prefs) {
		prefsPath = Path.Combine(Path.GetTempPath(), "game-" + Guid.NewGuid().ToString("N") + ".prefs");
		File.WriteAllLines(prefsPath, prefs);
		phone = new Phone(output, true, prefsPath);
		phone.Boot(scene);
	}

	Game(string scene, string prefsPath) {
		this.prefsPath = prefsPath;
		phone = new Phone(output, true, prefsPath);
		phone.Boot(scene);
	}

	/// <summary>Quits this host (it saves the prefs file) and starts a new one at the scene with the same file.</summary>
	public Game Restart(string scene) {
		phone.Quit();
		return new Game(scene, prefsPath);
	}

	/// <summary>Runs the typed lines and returns what the host printed meanwhile.</summary>
	public string Run(params string[] lines) {
		int from = output.GetStringBuilder().Length;
		foreach (string line in lines) phone.Run(line);
		return output.GetStringBuilder().ToString(from, output.GetStringBuilder().Length - from);
	}

	public string Show() {
		return Run("show");
	}

	public string Printed {
		get { return output.ToString(); }
	}

	/// <summary>The player's glider in the scene.</summary>
	public static GameObject Player {
		get { return GameObject.FindGameObjectWithTag("Player"); }
	}

	/// <summary>That component on the player's glider or its parts.</summary>
	public static T Of<T>() where T : Component {
		return Player.GetComponentInChildren<T>();
	}

	public T Find<T>(string name) where T : Component {
		GameObject go = GameObject.Find(name);
		return go != null ? go.GetComponent<T>() : null;
	}

	public void Dispose() {
		if (!phone.quit) phone.Quit();
		File.Delete(prefsPath);
	}
}
