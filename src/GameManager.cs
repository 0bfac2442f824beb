/*
 * Runs one flight session. GameStart reads the saved online flag and then either connects through
 * GameManagerNET or asks GameManagerLOCAL to generate thermals and winds. When WindGenerated
 * receives a wind direction, it picks the matching group of spawn spots and broadcasts
 * WaitForTakeoffClearance. That coroutine waits, chooses the first free spot, takes that spot's
 * winch launcher, and then either spawns the player or moves the existing player back for a
 * restart. Pause, resume, stop and calibration messages are relayed to the player object, and
 * isGameStarted, isGamePaused and isGameRestart are the state these handlers share.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GameManager : MonoBehaviour {
	
	public GameObject terrainGameObj;
	
	public CameraMover cameraMover;
	public GameManagerNET gameManagerNET;
	public GameManagerLOCAL gameManagerLOCAL;

	public GameObject takeoffClearanceUI;
	public TextMesh takeoffClearanceCounter;
	
	public float TakeoffTimeOut = 10f;
	
	public float GamePauseNetworkTimeOut = 10f;
	
	/// <summary>
	/// GameStart overwrites this from PlayerPrefs, so the inspector value only holds until then.
	/// </summary>
	public bool playOnline = true;
	
	/*** Spawn spots ***/
	public GameObject[] spawnSpots_N; // North
	public GameObject[] spawnSpots_S; // South
	public GameObject[] spawnSpots_E; // East
	public GameObject[] spawnSpots_W; // West
	public GameObject[] spawnSpots_NE; // North-East
	public GameObject[] spawnSpots_NW; // North-West
	public GameObject[] spawnSpots_SE; // South-East
	public GameObject[] spawnSpots_SW; // South-West
	
	public TextMesh txtGamePauseNetworkTimeOut;
	public GameObject player;
	
	private bool isGameStarted = false;
	private bool isGamePaused = false;
	
	private bool isGameRestart = false;
	private SimWinchLaunch winchLaunch;
	/// <summary>
	/// Set by WindGenerated and read by WaitForTakeoffClearance, so a wind direction must arrive
	/// before clearance is requested.
	/// </summary>
	private GameObject[] spawnSpots;
	private Transform spawnSpot;
	
	public GameObject UIInFlightPanel;
	
	void GameStart(){
		Debug.Log("Send rate: "+PhotonNetwork.sendRate);
		Debug.Log("Send rate On Serialize: "+PhotonNetwork.sendRateOnSerialize);
		
		// A missing key or any stored value other than 1 means offline.
		if(PlayerPrefs.HasKey(Utils.keyPlayOnline) &&  PlayerPrefs.GetInt(Utils.keyPlayOnline)==1){
			playOnline = true;
		}else{	
			playOnline = false;
		}
		
		if(playOnline){
			gameManagerNET.GameConnect();
		}else{
			gameManagerLOCAL.InitEnvironments();	
		}
	}
	
	void OnApplicationPause(bool pause){
		Debug.Log("Game suspended");
		// Only forwarded once the player is spawned and not already paused; the panel's tapPause
		// handler broadcasts GamePause back, which sets isGamePaused.
		if(isGameStarted && pause && !isGamePaused){
			UIInFlightPanel.BroadcastMessage("TouchTap", "tapPause");
		}
	}
	
	void GamePause(){
		Debug.Log("Game Pause");
		isGamePaused = true;
		// The player is null until SpawnPlayer has run.
		if(player){
			player.BroadcastMessage("GamePause");
		}
	}
	
	void GameResume(){
		Debug.Log("Game Resume");
		isGamePaused = false;
		if(player){
			player.BroadcastMessage("GameResume");
		}
	}
	
	void GameStop(){
		isGameStarted=false;
		
		Destroy(terrainGameObj);
		Resources.UnloadUnusedAssets();
		
		// When online but no longer connected, nothing past the terrain cleanup happens here; when
		// connected, the disconnect callback in GameManagerNET loads the next scene.
		if(playOnline){
			if(PhotonNetwork.connected){
				gameManagerNET.GameDisconnect();
			}
		}else{
			// The flag is saved before loading intro so it is already stored when that scene
			// starts.
			PlayerPrefs.SetInt(Utils.keySkipSplash, 1);		
			Destroy(player);
			Resources.UnloadUnusedAssets();
			Application.LoadLevel("intro");
		}
	}
	
	void GameRestart(){
		// In competition mode a restart ends the session instead of respawning.
		if(PlayerPrefs.GetInt(Utils.keyCompetitionMode)==1){
			BroadcastMessage("GameStop");
		}else{
			// The restart reuses the spawnSpots picked for the last wind; WaitForTakeoffClearance
			// reads this flag to move the player instead of spawning a new one.
			isGameRestart=true;
			BroadcastMessage("WaitForTakeoffClearance");
		}
	}
	
	void WindGenerated(SimWind.WindDirection windDir){
		Debug.Log("Wind at: "+windDir);
		if(windDir == SimWind.WindDirection.Calm){
			// The integer overload excludes the upper bound, so randomDir is 1 to 8 and every case
			// below is reachable.
			int randomDir = UnityEngine.Random.Range(1,9);
			switch(randomDir){
				case 1: // N
					spawnSpots = spawnSpots_N;
					break;
				case 2: // S
					spawnSpots = spawnSpots_S;
					break;
				case 3: // E
					spawnSpots = spawnSpots_E;
					break;
				case 4: // W
					spawnSpots = spawnSpots_W;
					break;
				case 5: // NE
					spawnSpots = spawnSpots_NE;
					break;
				case 6: // NW
					spawnSpots = spawnSpots_NW;
					break;
				case 7: // SE
					spawnSpots = spawnSpots_SE;
					break;
				case 8: // SW
					spawnSpots = spawnSpots_SW;
					break;					
			}
		}else{
			// Enum values without a case leave spawnSpots as it was.
			switch(windDir){
				case SimWind.WindDirection.N: // N
					spawnSpots = spawnSpots_N;
					break;
				case SimWind.WindDirection.S: // S
					spawnSpots = spawnSpots_S;
					break;
				case SimWind.WindDirection.E: // E
					spawnSpots = spawnSpots_E;
					break;
				case SimWind.WindDirection.W: // W
					spawnSpots = spawnSpots_W;
					break;
				case SimWind.WindDirection.NE: // NE
					spawnSpots = spawnSpots_NE;
					break;
				case SimWind.WindDirection.NW: // NW
					spawnSpots = spawnSpots_NW;
					break;
				case SimWind.WindDirection.SE: // SE
					spawnSpots = spawnSpots_SE;
					break;
				case SimWind.WindDirection.SW: // SW
					spawnSpots = spawnSpots_SW;
					break;
			}
		}
		BroadcastMessage("WaitForTakeoffClearance");
	}
	
	IEnumerator WaitForTakeoffClearance(){
		// Clearance is given 5 seconds after the request.
		yield return new WaitForSeconds(5f);
		cameraMover.SetCurrentPos(0);
		takeoffClearanceUI.SetActive(true);

		int i = 0;
		bool available = false;
		for(i=0; i<spawnSpots.Length; i++){
			Debug.Log("Check spawnSpot: "+spawnSpots[i].name);
			// A spot counts as occupied if any collider on layer 13 lies within 20 units of it.
			Collider[] cols = Physics.OverlapSphere(spawnSpots[i].transform.position, 20f);

			available = true;
			foreach(Collider col in cols){
				if(col.gameObject.layer == 13){
					Debug.Log("Hit "+col.gameObject.name);
					available = false;
					break;
				}
			}
			Debug.Log("Available: "+available);
			if(available){
				spawnSpot = spawnSpots[i].transform;
				Debug.Log("SpawnSpot: "+spawnSpot.name+" available!");
				break;
			}
		}
		
		// If every spot is occupied, index 0 is used anyway, so spawnSpots must hold at least one
		// spot.
		if(!available){
			Debug.Log("No spawnSpot available, take spawnSpot index 0.");
			spawnSpot = spawnSpots[0].transform;
		}
		
		// Each spawn spot must carry SpawnSpotScript, whose winch launcher is later prepared for
		// the glider.
		SpawnSpotScript spawnSpotScript = spawnSpot.GetComponent<SpawnSpotScript>();
		winchLaunch = spawnSpotScript.winchLauncher;
		
		if(isGameRestart){
			// Through this object, GameResume clears isGamePaused and is relayed to the player.
			BroadcastMessage("GameResume");
			
			// Online, the player receives the spot and repositions itself; offline, it is moved
			// here before being told to restart.
			if(playOnline && PhotonNetwork.connected){
				player.BroadcastMessage("GameRestart", spawnSpot);
			}else{
				player.transform.position = spawnSpot.position;
				player.transform.rotation = spawnSpot.rotation;
				
				player.BroadcastMessage("GameRestart");
			}
			PrepareLauncher();
			isGameRestart=false;
		} else { 
			SpawnPlayer(); 
		}
	}
	
	void SpawnPlayer(){		
		if(playOnline && PhotonNetwork.connected){
			// The spawned object is kept as player so later pause, resume and calibration messages
			// reach it.
			player = gameManagerNET.Spawn(spawnSpot);
		}else{
			player = gameManagerLOCAL.Spawn(spawnSpot);
		}
		
		PrepareLauncher();
	}
	
	void PrepareLauncher(){
		Debug.Log("Prepare launcher:"+winchLaunch.name);
		// In competition mode (1) the winch is not attached; otherwise it is hooked to the objects
		// tagged Player and PlayerWinchHook, so the spawned aircraft must carry those tags.
		if(PlayerPrefs.GetInt(Utils.keyCompetitionMode)==0){
			/* Prepare Launcher */
			winchLaunch.release = true;
			winchLaunch.glider = GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody>();
			winchLaunch.winchHook = GameObject.FindGameObjectWithTag("PlayerWinchHook").transform;
		}
		EnableUIForUser();
	}
	
	void EnableUIForUser(){
		takeoffClearanceUI.SetActive(false);
		// Setting this is what lets OnApplicationPause forward a pause.
		isGameStarted=true;
	}
	
	/***************************** INPUT EVENTS ********************/
	/* when touch any part on center */
	void TouchTap(string source){
		// Only taps with source "center" recalibrate, and only once a player exists.
		if(source == "center" && player){
			player.BroadcastMessage("AccelerometerCalibrate");
		}
	}
	
	void AccelerometerCalibrate(){
		if(player){
			player.BroadcastMessage("AccelerometerCalibrate");
		}	
	}
}
