/*
 * Manages the online session with Photon. Start builds a version string from Utils.gameVersion,
 * the saved location name and, in competition mode, a race suffix; Photon only matches clients
 * with the same version, so players only meet others on the same location and mode. When the room
 * list arrives the client joins the first room with space or creates one, and the master client
 * then generates thermals and winds. Failures store a message under keyReturnMessage, and any
 * disconnect loads either the current level or the intro scene.
 */
using UnityEngine;

public class GameManagerNET : MonoBehaviour {
	private string gameVersion;
	public bool isRestart = false;
	public int maxPlayersPerRoom = 10;
	
	public void Start(){
		gameVersion = Utils.gameVersion;
		
		// For version V and location L this gives V_L, or V_L_race in competition mode.
		gameVersion = gameVersion+"_"+PlayerPrefs.GetString(Utils.keyLocationName);
		
		if(PlayerPrefs.GetInt(Utils.keyCompetitionMode)==1){
			gameVersion = gameVersion+"_race";
		}
	}
	
	public void GameConnect(){
		PhotonNetwork.ConnectUsingSettings(gameVersion);
	}
	
	public void GameDisconnect(){
		PhotonNetwork.Disconnect();
	}
	
	void OnFailedToConnectToPhoton(DisconnectCause cause){
		string message = Utils.msgFailedToConnect;
		Debug.Log(message);
		PlayerPrefs.SetString(Utils.keyReturnMessage, message);
	}
	 
	void OnReceivedRoomList(){
		Debug.Log("Connected to Photon, game version: "+gameVersion);

		PhotonNetwork.playerName = PlayerPrefs.GetString(Utils.keyPlayerName);
		Debug.Log ("Current room count:"+PhotonNetwork.countOfRooms);
		if(PhotonNetwork.countOfRooms > 0){
			RoomInfo[] roomList = PhotonNetwork.GetRoomList();
			for (int i = 0; i < roomList.Length; i++){
				// When the robot mode key exists no room qualifies, so the client always creates a
				// new room.
				if(roomList[i].playerCount < maxPlayersPerRoom && !PlayerPrefs.HasKey(Utils.keyEnableRobotMode)){
					PhotonNetwork.JoinRoom(roomList[i].name);
					Debug.Log("Joining room "+roomList[i].name);
					return;
				}
			}
		}else{
			Debug.Log("No room available.");
		}

		Debug.Log("Create new room");
		// The room is named from the Photon server time, is visible and open, and is capped at
		// maxPlayersPerRoom.
		PhotonNetwork.CreateRoom("room_"+PhotonNetwork.time, true, true, maxPlayersPerRoom); // create room if no room available
	}
	
	void OnPhotonJoinRoomFailed(){
		string message = Utils.msgFailedToJoinGame;
		Debug.Log(message);
		PlayerPrefs.SetString(Utils.keyReturnMessage, message);
		PhotonNetwork.Disconnect();
	}
	
	void OnPhotonCreateRoomFailed(){
		string message = Utils.msgFailedToCreateGame;
		Debug.Log(message);
		PlayerPrefs.SetString(Utils.keyReturnMessage, message);
		PhotonNetwork.Disconnect();
	}
	
	void OnJoinedRoom(){
		Debug.Log("Joined Room: "+ PhotonNetwork.room.name + " with "+(PhotonNetwork.room.playerCount -1) +" player(s) playing.");
		// Only the master client generates, so thermals and winds are created once per room.
		if(PhotonNetwork.isMasterClient){
			BroadcastMessage("GenerateThermals", true);
			BroadcastMessage("GenerateWinds", true);
		}
	}
	
	void OnConnectionFail(){
		string message = Utils.msgConnectionFailed;
		Debug.Log(message);
		PlayerPrefs.SetString(Utils.keyReturnMessage, message);
	}
	
	void OnDisconnectedFromPhoton(){ 
		Debug.Log("Disconnected From Photon");
		PlayerPrefs.SetInt(Utils.keySkipSplash, 1);
		// When isRestart is set the current level reloads and the flag is cleared; otherwise play
		// returns to the intro.
		if(isRestart){
			isRestart = false;
			Application.LoadLevel(Application.loadedLevel);
		}else{
			Application.LoadLevel("intro");
		}
	}
	
	public GameObject Spawn(Transform spawnSpot){
		GameObject levelPlayer;
		
		// The spawn spot's name travels as instantiation data to the remote copies.
		object[] data = new object[1];
		data[0] = spawnSpot.name;
		string playerPrefabPath= PlayerPrefs.GetString(Utils.keyPlayerPrefabPathNetwork);
		levelPlayer = PhotonNetwork.Instantiate(playerPrefabPath, spawnSpot.position, spawnSpot.rotation, 0, data);
		
		return levelPlayer;
	}
}
