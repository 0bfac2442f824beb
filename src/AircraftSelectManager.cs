using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// Simulation aircraft pre-fab searcher class

public class AircraftSelectManager : MonoBehaviour {
	
	public GameObject panel;
	public GameObject controls;
	
	public CameraMover camMover;
	
	public TouchReceiver btnBack;
	public TouchReceiver btnNext;
	public TouchReceiver btnSelectImperial;
	public TouchReceiver btnSelectMetric;
	
	public GameObject btnFullVersion;
	public GameObject btnSelect;
	
	private int maxPos = 3;// Maximum position of aircraft
	private int position;// the current position of aircraft that are selected
	/// <summary>
	/// Positions run 0 to allowedPos, which is 2 with maxPos 3.
	/// </summary>
	private int allowedPos;// The last position that can be reached with the next button
	
	public string[] aircraftPrefabPaths_Offline;
	public string aircraftPrefabPath_Offline_prefix = "Prefabs/";

	public string[] aircraftPrefabPaths_Network;
	
	// Initialization
	private void Start(){
		
		// Make sure that it is disconnected from the network
		if(PhotonNetwork.connected){
			PhotonNetwork.Disconnect ();
		}

		btnNext.gameObject.SetActive (true);
		btnBack.gameObject.SetActive (false);

		allowedPos = maxPos - 1;
		
		
		ShowHideButtons ();
	}

	/// <summary>
	/// Offline, only position 0 can be selected; later positions show the full-version button.
	/// </summary>
	private void ShowHideButtons(){
		
		if (GlobalGeneric.gameMode == GameModeManager.GameMode.Free) {
			if(position>0){
				btnSelect.SetActive(false);
				btnFullVersion.SetActive(true);
			}else{
				btnSelect.SetActive(true);
				btnFullVersion.SetActive(false);
			}
		} else {
			btnSelect.SetActive(true);
			btnFullVersion.SetActive(false);
		}
	}
	
	// Processes touchscreen touches from TouchReceiver
	void TouchTap(string source){

		GetComponent<AudioSource>().Play();// play the sound effect for tap

		switch (source) {
			case "btnNext": {
				// Next is hidden at allowedPos, so one step never passes it; the clamp only keeps
				// that rule.
				position+=1;

				ShowHideButtons();

				if(position >= allowedPos){
					position = allowedPos;
					btnNext.gameObject.SetActive(false);
				}

				btnBack.gameObject.SetActive(true);

				// The camera position index matches the aircraft index.
				camMover.SetCurrentPos(position);
				
				return;
			}
			case "btnBack": {
				position-=1;

				ShowHideButtons();
				
				if(position <=0){
					position = 0;
					btnBack.gameObject.SetActive(false);
				}

				btnNext.gameObject.SetActive(true);

				camMover.SetCurrentPos(position);
				
				return;
			}
			case "btnSelectMetric": {
				GlobalGeneric.instrumentType = GlobalGeneric.InstrumentType.Metric;
				// AircraftSelected is a coroutine on this object; the message starts it.
				BroadcastMessage("AircraftSelected");
				return;
			}
			case "btnSelectImperial": {
				GlobalGeneric.instrumentType = GlobalGeneric.InstrumentType.Imperial;
				BroadcastMessage("AircraftSelected");
				return;
			}
			case "btnMainMenu": {
				
				GameObject.Destroy(panel);
				// Read by the next scene to skip the splash.
				PlayerPrefs.SetInt(Utils.keySkipSplash, 1);// Information that the page which is loaded does not need the splash to show (2 seconds)
				
				Resources.UnloadUnusedAssets();
				
				// Load the level main menu manually (Location Menu)
				Application.LoadLevel("locations");
				
				return;
			}
		}
	}

	private void Update(){

		// Runs every frame; the metric button shows only from position 2, the last reachable one.
		if (position < 2) {
			btnSelectMetric.gameObject.SetActive (false);
		} else {
			btnSelectMetric.gameObject.SetActive(true);
		}
	}
	
	private IEnumerator AircraftSelected(){
		
		if(PhotonNetwork.connected){
			PhotonNetwork.Disconnect();
		}
		
		controls.SetActive(false);
		// Index 4 lies outside the aircraft range 0 to 2 and is used for the black cover.
		camMover.SetCurrentPos(4);//Move the position of physic to the 4 of array, for the black cover

		// Gives the cover a second to show before the scene load.
		yield return new WaitForSeconds(1f);

		// Both arrays are indexed by position, so each needs at least allowedPos + 1 entries, e.g.
		// position 1 gives the prefix "Prefabs/" followed by entry 1.
		PlayerPrefs.SetString(Utils.keyPlayerPrefabPathOffline, aircraftPrefabPath_Offline_prefix + aircraftPrefabPaths_Offline[position]);
		PlayerPrefs.SetString(Utils.keyPlayerPrefabPathNetwork, aircraftPrefabPaths_Network[position]);
		
		Application.LoadLevel("main");

		yield return new WaitForSeconds(0f);

	}
	
}
