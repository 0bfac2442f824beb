// The host's scene-building helpers: objects, texts, buttons, cameras and blank art, as a Unity scene file would hold them.
using UnityEngine;

public static class Make {
	public static GameObject Obj(string name, GameObject parent) {
		return Obj(name, parent, 0f, 0f, 0f);
	}

	public static GameObject Obj(string name, GameObject parent, float x, float y, float z) {
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	public static GameObject Obj(string name, GameObject parent, Vector3 position) {
		return Obj(name, parent, position.x, position.y, position.z);
	}

	/// <summary>A text mesh with its renderer.</summary>
	public static TextMesh Text(string name, GameObject parent, float x, float y, float z, string text) {
		GameObject go = Obj(name, parent, x, y, z);
		go.AddComponent<MeshRenderer>();
		TextMesh tm = go.AddComponent<TextMesh>();
		tm.text = text;
		return tm;
	}

	/// <summary>A touch button: a box collider and a TouchReceiver that reports taps to the target; a label shows as its text.</summary>
	public static TouchReceiver Button(string name, GameObject parent, float x, float y, float z, GameObject target, string label = null) {
		GameObject go = Obj(name, parent, x, y, z);
		go.AddComponent<BoxCollider>().size = new Vector3(1f, 1f, 0.1f);
		if (label != null) {
			go.AddComponent<MeshRenderer>();
			go.AddComponent<TextMesh>().text = label;
		}
		TouchReceiver tr = go.AddComponent<TouchReceiver>();
		tr.allowTap = true;
		tr.allowDrag = false;
		tr.touchEventTarget = target;
		return tr;
	}

	public static Camera Cam(string name, GameObject parent, float x, float y, float z, bool orthographic, float size) {
		GameObject go = Obj(name, parent, x, y, z);
		Camera cam = go.AddComponent<Camera>();
		cam.orthographic = orthographic;
		cam.orthographicSize = size;
		return cam;
	}

	/// <summary>The orthographic UI camera that moves between the positions and turns touches into raycasts.</summary>
	public static CameraMover UICamera(GameObject parent, float x, Transform[] positions) {
		Camera cam = Cam("UICamera", parent, x, 0f, -10f, true, 5f);
		CameraMover mover = cam.gameObject.AddComponent<CameraMover>();
		mover.positions = positions;
		TouchInput touch = cam.gameObject.AddComponent<TouchInput>();
		touch.firstCamera = cam;
		touch.RayLen = 20f;
		return mover;
	}

	/// <summary>A menu's UI camera is also its main camera and its ears.</summary>
	public static CameraMover MenuCamera(float x, Transform[] positions) {
		CameraMover mover = UICamera(null, x, positions);
		mover.tag = "MainCamera";
		mover.gameObject.AddComponent<AudioListener>();
		return mover;
	}

	public static AudioSource Sound(GameObject go, string clip, float length) {
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = Clip(clip, length);
		return source;
	}

	/// <summary>Blank art: a clip that only has a name and a length.</summary>
	public static AudioClip Clip(string name, float length) {
		return new AudioClip(name, length);
	}

	public static Texture Tex(string name) {
		Texture2D t = new Texture2D(4, 4);
		t.name = name;
		return t;
	}

	public static Material Mat(string name) {
		return new Material(name);
	}

	public static Font Font(string name) {
		return new Font(name);
	}
}
