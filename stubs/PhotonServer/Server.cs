// Stand-in for the Photon game server: a plain relay on 127.0.0.1 with lobbies by game version, rooms, and each room's buffered events.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using ExitGames.Client.Photon;

// Wire format (the client's ExitGames.Client.Photon.PhotonPeer speaks the same): each frame is an
// int32 length (little endian) and that many bytes: an op byte, then its fields written with
// BinaryWriter. Event payloads are opaque to the server: it only relays and buffers them.
class Client
{
	public TcpClient tcp;
	public Stream stream;
	public string version;	// lobby, null before Hello
	public Room room;
	public int id = -1;
	public string name = "";
}

class Buffered
{
	public int owner;	// the player whose object it concerns; 0 for scene objects
	public int sender;
	public double time;
	public byte[] payload;
}

class Room
{
	public string name;
	public string version;
	public bool visible, open;
	public int maxPlayers;
	public int nextId = 1;
	public List<Client> players = new List<Client>();	// join order: the first is the master client
	public List<Buffered> buffer = new List<Buffered>();
}

static class Server
{
	static readonly object gate = new object();
	static readonly List<Client> clients = new List<Client>();
	static readonly List<Room> rooms = new List<Room>();
	static readonly Stopwatch clock = Stopwatch.StartNew();

	static int Main(string[] args)
	{
		int port = 5055;
		if (args.Length > 0 && !int.TryParse(args[0], out port)) {
			Console.Error.WriteLine("usage: PhotonServer PORT");
			return 2;
		}
		// Accepts TCP connections on the loopback address only, so only clients on this machine
		// can connect; the real Photon server is reached over the network, and 5055 is its UDP
		// port.
		TcpListener listener = new TcpListener(IPAddress.Loopback, port);
		listener.Start();
		Console.WriteLine("PhotonServer listening on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
		while (true) {
			TcpClient tcp = listener.AcceptTcpClient();
			tcp.NoDelay = true;
			tcp.SendTimeout = 5000;
			Client c = new Client { tcp = tcp, stream = tcp.GetStream() };
			lock (gate) clients.Add(c);
			new Thread(() => Serve(c)) { IsBackground = true }.Start();
		}
	}

	// server time in seconds, in whole milliseconds
	static double Now { get { return Math.Floor(clock.Elapsed.TotalMilliseconds) / 1000.0; } }

	static void Serve(Client c)
	{
		try {
			BinaryReader reader = new BinaryReader(c.stream, Encoding.UTF8);
			while (true) {
				int length = reader.ReadInt32();
				byte[] frame = reader.ReadBytes(length);
				if (frame.Length < length) break;
				lock (gate) Handle(c, frame);
			}
		} catch (IOException) {
		} catch (ObjectDisposedException) {
		}
		lock (gate) Drop(c);
	}

	static void Handle(Client c, byte[] frame)
	{
		BinaryReader r = new BinaryReader(new MemoryStream(frame), Encoding.UTF8);
		byte op = r.ReadByte();
		switch (op) {
		case OpCode.Hello:
			c.version = r.ReadString();
			Send(c, OpCode.Welcome, w => w.Write(Now));
			SendRoomList(c);
			break;
		case OpCode.CreateRoom: {
			string name = r.ReadString();
			bool visible = r.ReadBoolean(), open = r.ReadBoolean();
			int maxPlayers = r.ReadInt32();
			c.name = r.ReadString();
			string reason = null;
			if (c.version == null || c.room != null) reason = "not in a lobby";
			else if (FindRoom(c.version, name) != null) reason = "a room named " + name + " exists";
			if (reason != null) {
				Send(c, OpCode.CreateFailed, w => w.Write(reason));
				break;
			}
			Room room = new Room { name = name, version = c.version, visible = visible, open = open, maxPlayers = maxPlayers };
			rooms.Add(room);
			Console.WriteLine("room " + name + " created in lobby " + c.version);
			Enter(c, room);
			break;
		}
		case OpCode.JoinRoom: {
			string name = r.ReadString();
			c.name = r.ReadString();
			Room room = c.version == null ? null : FindRoom(c.version, name);
			string reason = null;
			if (c.version == null || c.room != null) reason = "not in a lobby";
			else if (room == null) reason = "no room named " + name;
			else if (!room.open) reason = "room " + name + " is closed";
			else if (room.maxPlayers > 0 && room.players.Count >= room.maxPlayers) reason = "room " + name + " is full";
			if (reason != null) {
				Send(c, OpCode.JoinFailed, w => w.Write(reason));
				break;
			}
			Enter(c, room);
			break;
		}
		case OpCode.SetRoomProps:
			if (c.room != null) {
				c.room.visible = r.ReadBoolean();
				c.room.open = r.ReadBoolean();
				Room room = c.room;
				foreach (Client p in room.players)
					if (p != c) Send(p, OpCode.RoomProps, w => { w.Write(room.visible); w.Write(room.open); });
				RoomListChanged(room.version);
			}
			break;
		case OpCode.SetName:
			c.name = r.ReadString();
			if (c.room != null)
				foreach (Client p in c.room.players)
					if (p != c) Send(p, OpCode.PlayerName, w => { w.Write(c.id); w.Write(c.name); });
			break;
		case OpCode.RaiseEvent: {
			if (c.room == null) break;
			byte target = r.ReadByte();
			bool buffered = r.ReadBoolean();
			int owner = r.ReadInt32();
			byte[] payload = r.ReadBytes(frame.Length - (int)r.BaseStream.Position);
			double time = Now;
			if (buffered) c.room.buffer.Add(new Buffered { owner = owner, sender = c.id, time = time, payload = payload });
			foreach (Client p in c.room.players) {
				bool to = target == 1 ? p == c.room.players[0] : p != c;
				if (to) SendEvent(p, c.id, time, payload);
			}
			break;
		}
		default:
			Console.WriteLine("unknown op " + op + " from player " + c.id);
			break;
		}
	}

	static Room FindRoom(string version, string name)
	{
		return rooms.Find(x => x.version == version && x.name == name);
	}

	static void Enter(Client c, Room room)
	{
		c.room = room;
		c.id = room.nextId++;
		room.players.Add(c);
		Console.WriteLine("player " + c.id + " (" + c.name + ") joined room " + room.name + ", " + room.players.Count + " in it");
		Send(c, OpCode.Joined, w => {
			w.Write(room.name);
			w.Write(room.visible);
			w.Write(room.open);
			w.Write(room.maxPlayers);
			w.Write(c.id);
			w.Write(room.players.Count);
			foreach (Client p in room.players) {
				w.Write(p.id);
				w.Write(p.name);
			}
		});
		foreach (Client p in room.players)
			if (p != c) Send(p, OpCode.PlayerJoined, w => { w.Write(c.id); w.Write(c.name); });
		foreach (Buffered b in room.buffer) SendEvent(c, b.sender, b.time, b.payload);
		RoomListChanged(room.version);
	}

	static void Drop(Client c)
	{
		if (!clients.Remove(c)) return;
		try { c.tcp.Close(); } catch (Exception) { }
		Room room = c.room;
		if (room == null) return;
		room.players.Remove(c);
		// A cached event is removed along with the player named in its owner field, whichever
		// player sent it, and owner 0 (scene objects) stays until the room closes; Photon's own
		// cleanup on leave removes the leaving player's events by sender.
		room.buffer.RemoveAll(b => b.owner == c.id);
		Console.WriteLine("player " + c.id + " (" + c.name + ") left room " + room.name + ", " + room.players.Count + " in it");
		foreach (Client p in room.players) Send(p, OpCode.PlayerLeft, w => w.Write(c.id));
		if (room.players.Count == 0) {
			rooms.Remove(room);
			Console.WriteLine("room " + room.name + " closed");
		}
		RoomListChanged(room.version);
	}

	// The lobby lists the visible rooms of one game version; only clients in that lobby (not in a room) get it.
	static void RoomListChanged(string version)
	{
		foreach (Client c in clients.ToArray())
			if (c.version == version && c.room == null) SendRoomList(c);
	}

	static void SendRoomList(Client c)
	{
		List<Room> listed = rooms.FindAll(x => x.version == c.version && x.visible);
		Send(c, OpCode.RoomList, w => {
			w.Write(listed.Count);
			foreach (Room x in listed) {
				w.Write(x.name);
				w.Write(x.players.Count);
				w.Write(x.maxPlayers);
				w.Write(x.open);
			}
		});
	}

	static void SendEvent(Client c, int sender, double time, byte[] payload)
	{
		Send(c, OpCode.Event, w => { w.Write(sender); w.Write(time); w.Write(payload); });
	}

	// A client that cannot be written to is closed; its reader thread then drops it.
	static void Send(Client c, byte op, Action<BinaryWriter> body)
	{
		MemoryStream m = new MemoryStream();
		BinaryWriter w = new BinaryWriter(m, Encoding.UTF8);
		w.Write(0);
		w.Write(op);
		body(w);
		w.Flush();
		byte[] frame = m.ToArray();
		BinaryPrimitives.WriteInt32LittleEndian(frame, frame.Length - 4);
		try {
			c.stream.Write(frame, 0, frame.Length);
		} catch (Exception) {
			try { c.tcp.Close(); } catch (Exception) { }
		}
	}
}
