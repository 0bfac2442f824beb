// Stand-in for Photon PUN's PhotonNetwork: connection, lobby room list, rooms, network instantiation, RPCs and the callbacks they raise.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using ExitGames.Client.Photon;
using UnityEngine;

public static class PhotonNetwork {
	// kinds of event payloads (the first value of the payload array)
	const byte EvInstantiate = 1, EvRpc = 2, EvSerialize = 3;
	// event targets on the server
	const byte ToOthers = 0, ToMaster = 1;

	class Instantiated {
		public GameObject go;
		public int owner;
	}

	static PhotonPeer peer;
	internal static PhotonHandler handler;
	static PeerState state = PeerState.Disconnected;
	static bool disconnectPending;	// OnDisconnectedFromPhoton is due after Disconnect()
	static double timeOffset;
	static RoomInfo[] rooms = new RoomInfo[0];
	static Room currentRoom;
	static PhotonPlayer localPlayer = new PhotonPlayer(-1, "");
	static int lastViewNumber, lastSceneViewNumber;
	static readonly Dictionary<int, PhotonView> views = new Dictionary<int, PhotonView>();
	static readonly List<Instantiated> instantiated = new List<Instantiated>();
	static int sendRateValue = 20, sendRateOnSerializeValue = 10;
	static float nextSend, nextSerialize;

	static PhotonNetwork() {
		// the engine's reset between runs clears this plug-in's state too
		Engine.Resetting += Reset;
	}

	/// <summary>The server address: the setting PHOTON_SERVER, 127.0.0.1:5055 by default.</summary>
	static string ServerAddress {
		get {
			// This stub reads the address from the PHOTON_SERVER environment variable, unlike PUN,
			// which takes its server from the PhotonServerSettings asset.
			string address = Environment.GetEnvironmentVariable("PHOTON_SERVER");
			return string.IsNullOrEmpty(address) ? "127.0.0.1:5055" : address;
		}
	}

	public static bool connected {
		get { return state == PeerState.JoinedLobby || state == PeerState.Joining || state == PeerState.Joined; }
	}

	/// <summary>The link's state: Connecting until the server answers, Connected until it closes, Disconnecting until OnDisconnectedFromPhoton is sent.</summary>
	public static ConnectionState connectionState {
		get {
			if (state == PeerState.Connecting) return ConnectionState.Connecting;
			if (state != PeerState.Disconnected) return ConnectionState.Connected;
			return disconnectPending ? ConnectionState.Disconnecting : ConnectionState.Disconnected;
		}
	}

	/// <summary>Server time in seconds (whole milliseconds), shared by the clients.</summary>
	public static double time {
		get { return Math.Floor((PhotonPeer.LocalTime + timeOffset) * 1000.0) / 1000.0; }
	}

	/// <summary>How many times a second queued messages are sent.</summary>
	public static int sendRate {
		get { return sendRateValue; }
		set { sendRateValue = Math.Max(1, value); }
	}

	/// <summary>How many times a second the owned views are serialized.</summary>
	public static int sendRateOnSerialize {
		get { return sendRateOnSerializeValue; }
		set { sendRateOnSerializeValue = Math.Max(1, value); }
	}

	public static Room room {
		get { return currentRoom; }
	}

	public static PhotonPlayer player {
		get { return localPlayer; }
	}

	public static string playerName {
		get { return localPlayer.name; }
		set {
			localPlayer.name = value ?? "";
			if (currentRoom != null) peer.Send(OpCode.SetName, w => w.Write(localPlayer.name));
		}
	}

	public static bool isMasterClient {
		get { return currentRoom != null && currentRoom.masterId == localPlayer.ID; }
	}

	public static int countOfRooms {
		get { return rooms.Length; }
	}

	public static RoomInfo[] GetRoomList() {
		return (RoomInfo[])rooms.Clone();
	}

	/// <summary>Connects to the server and enters the lobby of that game version.</summary>
	public static void ConnectUsingSettings(string gameVersion) {
		if (state != PeerState.Disconnected) {
			Debug.LogWarning("ConnectUsingSettings() failed: can only connect while disconnected, the state is " + state);
			return;
		}
		state = PeerState.Connecting;
		peer = new PhotonPeer();
		peer.Connect(ServerAddress, gameVersion);
		if (handler == null) {
			GameObject go = new GameObject("PhotonMono");
			handler = go.AddComponent<PhotonHandler>();
			UnityEngine.Object.DontDestroyOnLoad(go);
		}
	}

	/// <summary>Closes the connection; OnDisconnectedFromPhoton follows in the next update.</summary>
	public static void Disconnect() {
		if (peer == null) return;
		Close();
		disconnectPending = true;
	}

	public static void CreateRoom(string roomName, bool isVisible, bool isOpen, int maxPlayers) {
		if (!CanJoin("CreateRoom")) return;
		if (roomName == null) roomName = Guid.NewGuid().ToString();
		state = PeerState.Joining;
		peer.Send(OpCode.CreateRoom, w => {
			w.Write(roomName);
			w.Write(isVisible);
			w.Write(isOpen);
			w.Write(maxPlayers);
			w.Write(localPlayer.name);
		});
	}

	public static void JoinRoom(string roomName) {
		if (!CanJoin("JoinRoom")) return;
		state = PeerState.Joining;
		peer.Send(OpCode.JoinRoom, w => {
			w.Write(roomName);
			w.Write(localPlayer.name);
		});
	}

	static bool CanJoin(string what) {
		if (state == PeerState.JoinedLobby) return true;
		Debug.LogError(what + " failed: the client is not in the lobby, the state is " + state);
		return false;
	}

	/// <summary>Creates the prefab from Resources on every client of the room, owned by this player.</summary>
	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group, object[] data) {
		if (currentRoom == null) {
			Debug.LogError("PhotonNetwork.Instantiate of " + prefabName + " failed: not in a room");
			return null;
		}
		// The group argument is dropped here, unlike PUN, which puts the object's views into that
		// interest group.
		return InstantiateFor(localPlayer.ID, prefabName, position, rotation, data);
	}

	/// <summary>Like Instantiate, but the object belongs to the room and is controlled by the master client.</summary>
	public static GameObject InstantiateSceneObject(string prefabName, Vector3 position, Quaternion rotation, int group, object[] data) {
		if (!isMasterClient) {
			Debug.LogError("PhotonNetwork.InstantiateSceneObject of " + prefabName + " failed: only the master client can do it");
			return null;
		}
		// As in Instantiate, group is ignored in this stub, unlike PUN, which assigns the scene
		// object to that interest group.
		return InstantiateFor(0, prefabName, position, rotation, data);
	}

	static GameObject InstantiateFor(int owner, string prefabName, Vector3 position, Quaternion rotation, object[] data) {
		GameObject prefab = Resources.Load(prefabName) as GameObject;
		if (prefab == null) {
			Debug.LogError("PhotonNetwork.Instantiate: no prefab at Resources/" + prefabName);
			return null;
		}
		int count = prefab.GetComponentsInChildren<PhotonView>().Length;
		if (count == 0) {
			Debug.LogError("PhotonNetwork.Instantiate: prefab " + prefabName + " has no PhotonView");
			return null;
		}
		object[] ids = new object[count];
		for (int i = 0; i < count; i++) ids[i] = AllocateViewID(owner);
		object[] ev = { EvInstantiate, prefabName, position, rotation, ids, data, owner };
		RaiseEvent(ev, ToOthers, true, owner);
		return Spawn(ev, localPlayer, time);
	}

	// PUN's numbering: owner ID * 1000 + n; scene objects 0 * 1000 + n, past the views placed in the scene
	static int AllocateViewID(int owner) {
		if (owner != 0) return owner * 1000 + ++lastViewNumber;
		while (FindView(++lastSceneViewNumber) != null) {
		}
		return lastSceneViewNumber;
	}

	static GameObject Spawn(object[] ev, PhotonPlayer sender, double timestamp) {
		string prefabName = (string)ev[1];
		object[] ids = (object[])ev[4];
		int owner = (int)ev[6];
		GameObject prefab = Resources.Load(prefabName) as GameObject;
		if (prefab == null) {
			Debug.LogError("PhotonNetwork: cannot instantiate " + prefabName + ", no such prefab in Resources");
			return null;
		}
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab, (Vector3)ev[2], (Quaternion)ev[3]);
		PhotonView[] found = go.GetComponentsInChildren<PhotonView>();
		for (int i = 0; i < found.Length && i < ids.Length; i++) {
			int id = (int)ids[i];
			found[i].instantiatedID = id;
			found[i].ownerId = owner;
			found[i].data = (object[])ev[5];
			views[id] = found[i];
			if (owner == 0) lastSceneViewNumber = Math.Max(lastSceneViewNumber, id);
		}
		instantiated.Add(new Instantiated { go = go, owner = owner });
		go.SendMessage("OnPhotonInstantiate", new PhotonMessageInfo(sender, timestamp), SendMessageOptions.DontRequireReceiver);
		return go;
	}

	internal static PhotonView FindView(int id) {
		PhotonView view;
		if (views.TryGetValue(id, out view) && view != null && view.ID == id) return view;
		views.Remove(id);
		// views placed in a scene are found by their sceneViewID
		foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(PhotonView))) {
			view = (PhotonView)o;
			if (view.ID == id) {
				views[id] = view;
				return view;
			}
		}
		return null;
	}

	internal static PhotonPlayer FindPlayer(int id) {
		if (id == localPlayer.ID) return localPlayer;
		return currentRoom == null ? null : currentRoom.players.Find(p => p.ID == id);
	}

	internal static void SetRoomProperties(bool visible, bool open) {
		if (currentRoom == null || peer == null) return;
		peer.Send(OpCode.SetRoomProps, w => {
			w.Write(visible);
			w.Write(open);
		});
	}

	/// <summary>PUN's targets: All runs here at once and goes to the others; MasterClient runs here
	/// when this is the master; the buffered ones also reach players who join later.</summary>
	internal static void RPC(PhotonView view, string methodName, PhotonTargets target, object[] parameters) {
		if (currentRoom == null) {
			Debug.LogError("RPC " + methodName + " failed: not in a room");
			return;
		}
		if (parameters == null) parameters = new object[0];
		object[] ev = { EvRpc, view.ID, methodName, parameters };
		bool buffered = target == PhotonTargets.AllBuffered || target == PhotonTargets.OthersBuffered;
		if (target == PhotonTargets.MasterClient) {
			if (isMasterClient) ExecuteRpc(view, methodName, parameters, localPlayer, time);
			else RaiseEvent(ev, ToMaster, false, 0);
			return;
		}
		RaiseEvent(ev, ToOthers, buffered, view.ownerId);
		if (target == PhotonTargets.All || target == PhotonTargets.AllBuffered) ExecuteRpc(view, methodName, parameters, localPlayer, time);
	}

	// calls the [RPC] methods of that name on the view's object whose parameters fit (a trailing PhotonMessageInfo is filled in)
	static void ExecuteRpc(PhotonView view, string methodName, object[] args, PhotonPlayer sender, double timestamp) {
		bool found = false;
		foreach (UnityEngine.MonoBehaviour mb in view.GetComponents<UnityEngine.MonoBehaviour>()) {
			for (Type t = mb.GetType(); t != null && t != typeof(UnityEngine.MonoBehaviour); t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name != methodName || !m.IsDefined(typeof(RPC), true)) continue;
					object[] call = Fit(m.GetParameters(), args, new PhotonMessageInfo(sender, timestamp));
					if (call == null) continue;
					found = true;
					Engine.Call(mb, m, call);
				}
			}
		}
		if (!found) Debug.LogError("PhotonView " + view.ID + " (" + view.name + ") has no method " + methodName + " marked [RPC] that takes these arguments");
	}

	static object[] Fit(ParameterInfo[] ps, object[] args, PhotonMessageInfo info) {
		bool withInfo = ps.Length == args.Length + 1 && ps[ps.Length - 1].ParameterType == typeof(PhotonMessageInfo);
		if (ps.Length != args.Length && !withInfo) return null;
		for (int i = 0; i < args.Length; i++) {
			Type p = ps[i].ParameterType;
			if (args[i] == null ? p.IsValueType : !p.IsInstanceOfType(args[i])) return null;
		}
		if (!withInfo) return args;
		object[] call = new object[ps.Length];
		args.CopyTo(call, 0);
		call[args.Length] = info;
		return call;
	}

	static void RaiseEvent(object[] ev, byte target, bool buffered, int bufferOwner) {
		byte[] payload = Protocol.Serialize(ev);
		peer.Send(OpCode.RaiseEvent, w => {
			w.Write(target);
			w.Write(buffered);
			w.Write(bufferOwner);
			w.Write(payload);
		});
	}

	// Each frame, from the hidden PhotonMono object: incoming messages, the serialize stream, the queued sends.
	internal static void Update() {
		PeerEvent e;
		while (peer != null && peer.TryDequeue(out e)) {
			try {
				Handle(e);
			} catch (Exception ex) {
				Debug.LogError("PhotonNetwork: bad message from the server: " + ex);
			}
		}
		if (disconnectPending) {
			disconnectPending = false;
			SendCallback("OnDisconnectedFromPhoton", null);
		}
		if (currentRoom != null && Time.time >= nextSerialize) {
			nextSerialize = Time.time + 1f / sendRateOnSerializeValue;
			SerializeViews();
		}
		if (peer != null && Time.time >= nextSend) {
			nextSend = Time.time + 1f / sendRateValue;
			peer.Flush();
		}
	}

	static void Handle(PeerEvent e) {
		switch (e.kind) {
		case PeerEventKind.Connected:
			timeOffset = peer.ServerTimeOffset;
			state = PeerState.JoinedLobby;
			return;
		case PeerEventKind.ConnectFailed:
			Close();
			SendCallback("OnFailedToConnectToPhoton", e.cause);
			SendCallback("OnDisconnectedFromPhoton", null);
			return;
		case PeerEventKind.Closed:
			Close();
			SendCallback("OnConnectionFail", e.cause);
			SendCallback("OnDisconnectedFromPhoton", null);
			return;
		}
		BinaryReader r = e.frame;
		switch (e.op) {
		case OpCode.RoomList: {
			RoomInfo[] list = new RoomInfo[r.ReadInt32()];
			for (int i = 0; i < list.Length; i++) list[i] = new RoomInfo(r.ReadString(), r.ReadInt32(), r.ReadInt32(), true, r.ReadBoolean());
			rooms = list;
			if (state == PeerState.JoinedLobby) SendCallback("OnReceivedRoomList", null);
			break;
		}
		case OpCode.Joined: {
			Room joined = new Room(r.ReadString(), r.ReadBoolean(), r.ReadBoolean(), r.ReadInt32());
			localPlayer.ID = r.ReadInt32();
			int count = r.ReadInt32();
			for (int i = 0; i < count; i++) {
				int id = r.ReadInt32();
				string name = r.ReadString();
				joined.players.Add(id == localPlayer.ID ? localPlayer : new PhotonPlayer(id, name));
			}
			currentRoom = joined;
			state = PeerState.Joined;
			lastViewNumber = 0;
			SendCallback("OnJoinedRoom", null);
			break;
		}
		case OpCode.JoinFailed:
		case OpCode.CreateFailed: {
			string reason = r.ReadString();
			state = PeerState.JoinedLobby;
			Debug.LogWarning((e.op == OpCode.CreateFailed ? "CreateRoom" : "JoinRoom") + " failed: " + reason);
			SendCallback(e.op == OpCode.CreateFailed ? "OnPhotonCreateRoomFailed" : "OnPhotonJoinRoomFailed", null);
			break;
		}
		case OpCode.PlayerJoined: {
			PhotonPlayer p = new PhotonPlayer(r.ReadInt32(), r.ReadString());
			currentRoom.players.Add(p);
			SendCallback("OnPhotonPlayerConnected", p);
			break;
		}
		case OpCode.PlayerLeft: {
			PhotonPlayer p = FindPlayer(r.ReadInt32());
			if (p == null) break;
			currentRoom.players.Remove(p);
			DestroyObjectsOf(p.ID);
			SendCallback("OnPhotonPlayerDisconnected", p);
			break;
		}
		case OpCode.PlayerName: {
			PhotonPlayer p = FindPlayer(r.ReadInt32());
			string name = r.ReadString();
			if (p != null) p.name = name;
			break;
		}
		case OpCode.RoomProps:
			currentRoom.SetProperties(r.ReadBoolean(), r.ReadBoolean());
			break;
		case OpCode.Event: {
			int senderId = r.ReadInt32();
			double timestamp = r.ReadDouble();
			object[] ev = (object[])Protocol.Read(r);
			PhotonPlayer sender = FindPlayer(senderId);
			switch ((byte)ev[0]) {
			case EvInstantiate:
				Spawn(ev, sender, timestamp);
				break;
			case EvRpc: {
				PhotonView view = FindView((int)ev[1]);
				if (view == null) Debug.LogWarning("RPC " + ev[2] + " for PhotonView " + ev[1] + ", which does not exist here");
				else ExecuteRpc(view, (string)ev[2], (object[])ev[3], sender, timestamp);
				break;
			}
			case EvSerialize:
				ReadViews((object[])ev[1], sender, timestamp);
				break;
			}
			break;
		}
		}
	}

	// the owner's side of the stream: each owned view's observed component writes into it
	static void SerializeViews() {
		List<object> batch = new List<object>();
		foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(PhotonView))) {
			PhotonView view = (PhotonView)o;
			if (view.ID == 0 || view.observed == null || !view.isMine) continue;
			PhotonStream stream = new PhotonStream(true, null);
			CallSerialize(view, stream, new PhotonMessageInfo(localPlayer, time));
			if (stream.Count == 0) continue;
			batch.Add(view.ID);
			batch.Add(stream.ToArray());
		}
		if (batch.Count > 0) RaiseEvent(new object[] { EvSerialize, batch.ToArray() }, ToOthers, false, 0);
	}

	// the others' side: each view's observed component reads the values back in the same order
	static void ReadViews(object[] batch, PhotonPlayer sender, double timestamp) {
		for (int i = 0; i + 1 < batch.Length; i += 2) {
			PhotonView view = FindView((int)batch[i]);
			if (view == null || view.observed == null || view.isMine) continue;
			CallSerialize(view, new PhotonStream(false, (object[])batch[i + 1]), new PhotonMessageInfo(sender, timestamp));
		}
	}

	static void CallSerialize(PhotonView view, PhotonStream stream, PhotonMessageInfo info) {
		for (Type t = view.observed.GetType(); t != null; t = t.BaseType) {
			MethodInfo m = t.GetMethod("OnPhotonSerializeView", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
				null, new[] { typeof(PhotonStream), typeof(PhotonMessageInfo) }, null);
			if (m == null) continue;
			try {
				m.Invoke(view.observed, new object[] { stream, info });
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			}
			return;
		}
	}

	static void DestroyObjectsOf(int owner) {
		foreach (Instantiated i in instantiated.FindAll(x => x.owner == owner)) {
			if (i.go != null) UnityEngine.Object.Destroy(i.go);
			instantiated.Remove(i);
		}
	}

	// leaves the room (its network objects go) and the server
	static void Close() {
		if (peer != null) peer.Close();
		peer = null;
		state = PeerState.Disconnected;
		foreach (Instantiated i in instantiated) {
			if (i.go != null) UnityEngine.Object.Destroy(i.go);
		}
		instantiated.Clear();
		views.Clear();
		currentRoom = null;
		localPlayer.ID = -1;
		rooms = new RoomInfo[0];
		lastViewNumber = lastSceneViewNumber = 0;
	}

	/// <summary>A callback reaches every active MonoBehaviour, as a message.</summary>
	static void SendCallback(string methodName, object arg) {
		HashSet<GameObject> seen = new HashSet<GameObject>();
		foreach (UnityEngine.Object o in UnityEngine.Object.FindObjectsOfType(typeof(UnityEngine.MonoBehaviour))) {
			GameObject go = ((Component)o).gameObject;
			if (seen.Add(go)) go.SendMessage(methodName, arg, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>Between tests: closes the socket and forgets all state.</summary>
	internal static void Reset() {
		if (peer != null) peer.Close();
		peer = null;
		handler = null;
		state = PeerState.Disconnected;
		disconnectPending = false;
		timeOffset = 0;
		rooms = new RoomInfo[0];
		currentRoom = null;
		localPlayer = new PhotonPlayer(-1, "");
		lastViewNumber = lastSceneViewNumber = 0;
		views.Clear();
		instantiated.Clear();
		sendRateValue = 20;
		sendRateOnSerializeValue = 10;
		nextSend = nextSerialize = 0f;
	}
}
