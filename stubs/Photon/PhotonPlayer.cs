// Stand-in for Photon PUN's PhotonPlayer: a player of the room, with the ID the server gave it and its name.
public class PhotonPlayer {
	int id;
	string playerName;

	internal PhotonPlayer(int id, string name) {
		this.id = id;
		playerName = name;
	}

	/// <summary>The player's number in the room, from 1 in joining order; -1 outside a room.</summary>
	public int ID {
		get { return id; }
		internal set { id = value; }
	}

	public string name {
		get { return playerName; }
		internal set { playerName = value; }
	}
}
