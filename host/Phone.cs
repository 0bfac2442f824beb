// The host's phone: boots the engine stand-in with the game's scenes, runs frames, turns typed commands into touches and prints the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using UnityEngine;
using Object = UnityEngine.Object;

public class Phone {
	class Finger {
		public int id;
		public Vector2 position;
		public TouchPhase phase;
	}

	public const float FrameTime = 1f / 60f;
	TextWriter output;
	bool fast;
	string prefsPath;
	List<Finger> fingers = new List<Finger>();
	DateTime nextFrame = DateTime.UtcNow;
	public bool quit;

	public Phone(TextWriter output, bool fast, string prefsPath) {
		this.output = output;
		this.fast = fast;
		this.prefsPath = prefsPath;
	}

	/// <summary>Starts the game at that scene, as the player starts the first scene of the build.</summary>
	public void Boot(string scene) {
		Engine.Reset();
		Input.Reset();
		GUI.Reset();
		Debug.Logged += OnLog;
		Application.UrlOpened += OnUrl;
		Engine.SceneLoading += OnScene;
		if (prefsPath != null && File.Exists(prefsPath)) PlayerPrefs.LoadFrom(prefsPath);
		Scenes.Register();
		Engine.LoadScene(scene);
	}

	/// <summary>Lets go of the engine's events and writes the prefs file.</summary>
	public void Quit() {
		SavePrefs();
		Debug.Logged -= OnLog;
		Application.UrlOpened -= OnUrl;
		Engine.SceneLoading -= OnScene;
		quit = true;
	}

	void OnLog(LogType type, string text) {
		string kind = type == LogType.Log ? "log" : type == LogType.Warning ? "warning" : "error";
		output.WriteLine(kind + ": " + text);
	}

	void OnUrl(string url) {
		output.WriteLine("open: " + url);
	}

	void OnScene(string name) {
		output.WriteLine("scene: " + name);
	}

	void SavePrefs() {
		if (prefsPath != null) PlayerPrefs.SaveTo(prefsPath);
	}

	/// <summary>Runs one frame with the fingers as they are, then moves each finger's phase on.</summary>
	public void Frame() {
		// the network runs in real time, so a phone online is paced even when fast
		if (!fast || PhotonNetwork.connectionState != ConnectionState.Disconnected) {
			TimeSpan ahead = nextFrame - DateTime.UtcNow;
			if (ahead > TimeSpan.Zero) Thread.Sleep(ahead);
			// a steady 60 a second: a late frame is made up by the next ones, up to a quarter of a second
			nextFrame = nextFrame.AddSeconds(FrameTime);
			if (nextFrame < DateTime.UtcNow.AddSeconds(-0.25)) nextFrame = DateTime.UtcNow;
		}
		List<Touch> touches = new List<Touch>();
		foreach (Finger f in fingers) touches.Add(new Touch { fingerId = f.id, position = f.position, phase = f.phase });
		Input.SetTouches(touches.ToArray());
		Engine.Frame(FrameTime);
		fingers.RemoveAll(f => f.phase == TouchPhase.Ended);
		foreach (Finger f in fingers) f.phase = TouchPhase.Stationary;
		if (Engine.quitRequested && !quit) {
			output.WriteLine("quit");
			Quit();
		}
	}

	public void Wait(float seconds) {
		int frames = Mathf.Max(1, Mathf.RoundToInt(seconds / FrameTime));
		for (int i = 0; i < frames && !quit; i++) Frame();
	}

	/// <summary>Runs one typed command; a line starting with # is a comment.</summary>
	public void Run(string line) {
		int hash = line.IndexOf('#');
		if (hash >= 0) line = line.Substring(0, hash);
		line = line.Trim();
		if (line.Length == 0) return;
		string[] words = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		string rest = line.Substring(words[0].Length).Trim();
		try {
			Command(words, rest);
		} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
			output.WriteLine("? " + line);
		}
	}

	void Command(string[] words, string rest) {
		switch (words[0]) {
		case "wait":
			Wait(Number(words[1]));
			break;
		case "tap":
			if (Press(rest)) {
				Wait(0.1f);
				Release();
			}
			break;
		case "press":
			Press(rest);
			break;
		case "move":
			Move(Number(words[1]), Number(words[2]));
			break;
		case "release":
			Release();
			break;
		case "tilt":
			Input.acceleration = new Vector3(Number(words[1]), Number(words[2]), Number(words[3]));
			Frame();
			break;
		case "axis":
			Input.SetAxis(string.Join(" ", words, 1, words.Length - 2), Number(words[words.Length - 1]));
			Frame();
			break;
		case "click":
			Widgets.Click(Named(rest));
			Frame();
			break;
		case "slide":
			Widgets.Slide(Named(string.Join(" ", words, 1, words.Length - 2)), Number(words[words.Length - 1]));
			Frame();
			break;
		case "check":
			Widgets.Check(Named(string.Join(" ", words, 1, words.Length - 2)), words[words.Length - 1] == "on");
			Frame();
			break;
		case "pick":
			Widgets.Pick(Named(words[1]), rest.Substring(words[1].Length).Trim());
			Frame();
			break;
		case "type":
			GUI.Type(rest);
			Frame();
			break;
		case "button":
			GUI.Press(rest);
			Frame();
			Frame();
			break;
		case "suspend":
			Engine.CallEverywhere("OnApplicationPause", true);
			Frame();
			break;
		case "resume":
			Engine.CallEverywhere("OnApplicationPause", false);
			Frame();
			break;
		case "show":
			output.Write(rest.Length == 0 ? Show() : ShowObject(rest));
			break;
		case "quit":
			Quit();
			break;
		default:
			output.WriteLine("? unknown command " + words[0]);
			break;
		}
	}

	static float Number(string word) {
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	GameObject Named(string name) {
		GameObject go = GameObject.Find(name);
		if (go == null) output.WriteLine("? no object " + name);
		return go;
	}

	/// <summary>Where the top-most enabled camera that shows the point puts it, in screen pixels; null when none does.</summary>
	static Vector2? Shown(Vector3 point) {
		Camera[] cameras = Camera.allCameras;
		for (int i = cameras.Length - 1; i >= 0; i--) {
			Camera cam = cameras[i];
			Vector3 p = cam.WorldToScreenPoint(point);
			if (p.z >= cam.nearClipPlane && p.z <= cam.farClipPlane && cam.pixelRect.Contains(new Vector2(p.x, p.y))) return new Vector2(p.x, p.y);
		}
		return null;
	}

	/// <summary>Puts a finger down where a camera shows the named object; the object must be active and seen.</summary>
	bool Press(string name) {
		Vector2? point = null;
		foreach (GameObject go in Object.FindObjectsOfType(typeof(GameObject))) {
			if (go.name != name) continue;
			point = Shown(go.collider != null ? go.collider.bounds.center : go.transform.position);
			if (point.HasValue) break;
		}
		if (!point.HasValue) {
			output.WriteLine("? nothing named " + name + " on screen");
			return false;
		}
		int id = 0;
		while (fingers.Exists(f => f.id == id)) id++;
		fingers.Add(new Finger { id = id, position = point.Value, phase = TouchPhase.Began });
		Frame();
		return true;
	}

	void Move(float dx, float dy) {
		if (fingers.Count == 0) return;
		Finger f = fingers[fingers.Count - 1];
		f.position += new Vector2(dx, dy);
		f.phase = TouchPhase.Moved;
		Frame();
	}

	void Release() {
		if (fingers.Count == 0) return;
		foreach (Finger f in fingers) f.phase = TouchPhase.Ended;
		Frame();
	}

	/// <summary>The screen: the scene, the text meshes a camera sees, the last frame's GUI and the active NGUI widgets.</summary>
	public string Show() {
		StringBuilder sb = new StringBuilder();
		sb.AppendLine("scene " + Application.loadedLevelName);
		foreach (Object o in Object.FindObjectsOfType(typeof(TextMesh))) {
			TextMesh tm = (TextMesh)o;
			if (tm.renderer != null && !tm.renderer.enabled) continue;
			if (string.IsNullOrEmpty(tm.text) || !Shown(tm.transform.position).HasValue) continue;
			sb.AppendLine("  text " + tm.name + ": " + tm.text.Replace("\n", "\\n"));
		}
		foreach (GUIRecord r in GUI.lastFrame) sb.AppendLine("  gui " + r);
		Widgets.Show(sb);
		return sb.ToString();
	}

	public string ShowObject(string name) {
		GameObject go = GameObject.Find(name);
		if (go == null) return "? no object " + name + "\n";
		Vector3 v = go.rigidbody != null ? go.rigidbody.velocity : Vector3.zero;
		return string.Format(CultureInfo.InvariantCulture, "{0}: position {1} rotation {2} velocity {3} speed {4:0.0}\n",
			name, go.transform.position, go.transform.eulerAngles, v, v.magnitude);
	}
}
