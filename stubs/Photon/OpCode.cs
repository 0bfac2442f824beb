// The Photon stand-ins' wire op codes, one list for the client and the server stand-in.
namespace ExitGames.Client.Photon {
	/// <summary>Frame op codes, shared with stubs/PhotonServer, which compiles this file too. A frame is an int32 length and that
	/// many bytes: the op, then its fields written with BinaryWriter.</summary>
	internal static class OpCode {
		// client to server
		public const byte Hello = 1;		// string version
		public const byte CreateRoom = 2;	// string room, bool visible, bool open, int maxPlayers, string playerName
		public const byte JoinRoom = 3;		// string room, string playerName
		public const byte SetRoomProps = 5;	// bool visible, bool open
		public const byte SetName = 6;		// string playerName
		public const byte RaiseEvent = 7;	// byte target (0 others, 1 master), bool buffered, int bufferOwner, payload
		// server to client
		public const byte Welcome = 101;	// double serverTime
		public const byte RoomList = 102;	// int count, count x (string name, int playerCount, int maxPlayers, bool open)
		public const byte Joined = 103;		// string room, bool visible, bool open, int maxPlayers, int yourId, int count, count x (int id, string name)
		public const byte JoinFailed = 104;	// string reason
		public const byte CreateFailed = 105;	// string reason
		public const byte PlayerJoined = 106;	// int id, string name
		public const byte PlayerLeft = 107;	// int id
		public const byte PlayerName = 108;	// int id, string name
		public const byte RoomProps = 109;	// bool visible, bool open
		public const byte Event = 110;		// int senderId, double serverTime, payload (Protocol values)
	}
}
