/*
 * Dispatches taps on the in-flight panel. Ready-for-takeoff hides its button and starts the
 * launcher, pause broadcasts GamePause and moves the camera to position 2, and auto toggles
 * stabilization on the player. Start hides the ready, race and chat elements, and Update shows
 * chat once Photon is connected.
 */
using UnityEngine;

public class InFlightPanelScript : MonoBehaviour {
	public GameObject FlightEnvironmentObject;
	public CameraMover cameraMover;
	public SimWinchLaunch winchLauncher;
	public GameObject ReadyForTakeoff;
	public GameObject RaceStart;
	
	public GameObject tapChat;
	public CameraManager camManager;
	GameObject player;
	public bool autoPilotOn = false;
	
	// Use this for initialization
	void Start () {
		ReadyForTakeoff.SetActive(false);
		RaceStart.SetActive(false);
		tapChat.SetActive(false);
	}
	
	public void TouchTap(string source){
		if(source == "tapReadyForTakeoff"){
			ReadyForTakeoff.SetActive(false);
			FlightEnvironmentObject.BroadcastMessage("StartLauncher");
		}
		
		if(source == "tapPause"){
			FlightEnvironmentObject.BroadcastMessage("GamePause");
			cameraMover.SetCurrentPos(2);
		}
		
		if(source == "tapAuto"){
			// The player is looked up by its Player tag on the first auto tap and cached
			// afterwards.
			if(player == null){
				player = GameObject.FindGameObjectWithTag("Player");
			}
			// The flag and the on-screen text toggle even when no player object was found.
			if(autoPilotOn){
				if(player){
					player.BroadcastMessage("StabilizationDeactivate");
				}
				autoPilotOn = false;
				FlightEnvironmentObject.BroadcastMessage("showText", "Auto Pilot OFF");
			}else{
				if(player){
					player.BroadcastMessage("StabilizationActivate");
				}
				autoPilotOn = true;
				FlightEnvironmentObject.BroadcastMessage("showText", "Auto Pilot ON");
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Nothing here hides chat again after it is shown.
		if(!tapChat.activeSelf && PhotonNetwork.connected){
			tapChat.SetActive(true);
		}
	}
}
