// Stand-in for Photon PUN's RoomInfo (an entry of the lobby's room list) and Room (the room this client is in).
using System.Collections.Generic;

public class RoomInfo {
	protected string roomName;
	protected int roomPlayerCount;
	protected int roomMaxPlayers;
	protected bool roomVisible;
	protected bool roomOpen;

	internal RoomInfo(string name, int playerCount, int maxPlayers, bool visible, bool open) {
		roomName = name;
		roomPlayerCount = playerCount;
		roomMaxPlayers = maxPlayers;
		roomVisible = visible;
		roomOpen = open;
	}

	public string name {
		get { return roomName; }
	}

	public virtual int playerCount {
		get { return roomPlayerCount; }
	}

	/// <summary>0 means no limit.</summary>
	public int maxPlayers {
		get { return roomMaxPlayers; }
	}

	public bool visible {
		get { return roomVisible; }
	}

	public bool open {
		get { return roomOpen; }
	}
}

public class Room : RoomInfo {
	/// <summary>In joining order: the first is the master client.</summary>
	internal List<PhotonPlayer> players = new List<PhotonPlayer>();

	internal Room(string name, bool visible, bool open, int maxPlayers) : base(name, 0, maxPlayers, visible, open) {
	}

	public override int playerCount {
		get { return players.Count; }
	}

	internal int masterId {
		get { return players.Count > 0 ? players[0].ID : -1; }
	}

	/// <summary>A hidden room is left out of the lobby's room list.</summary>
	public new bool visible {
		get { return roomVisible; }
		set {
			roomVisible = value;
			PhotonNetwork.SetRoomProperties(roomVisible, roomOpen);
		}
	}

	/// <summary>No one can join a closed room.</summary>
	public new bool open {
		get { return roomOpen; }
		set {
			roomOpen = value;
			PhotonNetwork.SetRoomProperties(roomVisible, roomOpen);
		}
	}

	internal void SetProperties(bool visible, bool open) {
		roomVisible = visible;
		roomOpen = open;
	}
}
