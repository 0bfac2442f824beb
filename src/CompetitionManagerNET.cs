/*
 * Runs a competition start sequence over the network when competition mode is stored in
 * preferences. After 3 s it polls each second for the Player-tagged object, then shows a waiting
 * message and lets the master client show a start button. Tapping that button starts a one-second
 * countdown from 30, which the master broadcasts and which closes the room near the end. At zero
 * the master calls RaceStart on all clients, and each client places its own player at the start
 * point. Turn point and finish events are shown locally and relayed as text to the other clients.
 */
using UnityEngine;


public class CompetitionManagerNET : Photon.MonoBehaviour {
	
	public Transform startPoint;
	public GameObject player;
	public bool isActive;
	public bool isStarted;
	public GameObject tapRaceStart;
	
	int RaceStartCountDown = 30;
	int playerMinimum = 2;
	
	
	// Use this for initialization
	void Start () {
		if ( PlayerPrefs.GetInt(Utils.keyCompetitionMode) == 1 ) { isActive = true; }
		
		if ( isActive ) {
			UnityEngine.Debug.Log("Competition phase 0: Wait for player.");
			InvokeRepeating("Phase0_WaitingForPlayer", 3.0f, 1.0f);
		
		}
	}
	

	
	void Phase0_WaitingForPlayer () {
		if ( player == null ) 
		{
			player = GameObject.FindGameObjectWithTag("Player");
			return;
		}
	
		CancelInvoke("Phase0_WaitingForPlayer");
		SendMessageUpwards("showText", "..............Waiting for opponents..........." );
		InvokeRepeating("Phase1_WaitingForOpponent", 0.0f, 1.0f);
	}
	
	void Phase1_WaitingForOpponent () {
		// This repeats each second. Only the master client gets the start button, and other
		// clients just keep waiting.
		if ( PhotonNetwork.isMasterClient ) {
				tapRaceStart.SetActive(true);	
		}
		
	
	}
	
	void TouchTap (string source)
	{
		if ( source == "tapRaceStart" ) {
			if ( !isStarted ) {
				CancelInvoke("Phase1_WaitingForOpponent");
				isStarted = true;
				InvokeRepeating("Phase2_RaceReady", 1.0f, 1.0f);
				tapRaceStart.SetActive(false);
			}	
		}
	}
	
	void Phase2_RaceReady () {
		
		// Every client decrements locally, but the CountDown RPC from the master overwrites the
		// value, so all clients follow the master's count.
		RaceStartCountDown--;
		
		if ( PhotonNetwork.isMasterClient ) {

				photonView.RPC("CountDown", PhotonTargets.All, RaceStartCountDown);
			
				// Below 10 the room is hidden and closed, so no one can join during the final
				// seconds.
				if ( RaceStartCountDown < 10 ) {
					PhotonNetwork.room.visible = false;
					PhotonNetwork.room.open = false;
				}
		}
		
		// Each client stops its own repeat at zero, but only the master triggers the start for
		// everyone.
		if ( RaceStartCountDown <= 0 ){
			CancelInvoke("Phase2_RaceReady");
			
			
			

			if ( PhotonNetwork.isMasterClient ) {				
				photonView.RPC("RaceStart", PhotonTargets.All);	
			}
			
			
		}
		
	}
	
	[RPC]
	void CountDown (int counter)
	{
		RaceStartCountDown = counter;
		SendMessageUpwards("showText",  "Race starts in "  + counter ); 
	}
	
	[RPC]
	void RaceStart ()
	{
		CancelInvoke("Phase1_WaitingForOpponent");
		isStarted = true;
		
		// Players are spread out by ID: player ID 2 gives an offset of 40 along both x and z from
		// the start point.
		float offset_x = PhotonNetwork.player.ID;
		offset_x = offset_x * 20.0f;

		startPoint = GameObject.FindGameObjectWithTag("wpStartPoint").transform;
		player.transform.position = new Vector3(startPoint.position.x + offset_x, startPoint.position.y, startPoint.position.z + offset_x);
		player.transform.rotation = startPoint.rotation;
		
		// The player is launched along its new facing at 35 units per second.
		player.rigidbody.velocity = 35.0f * player.transform.forward;

	}


	
	void TurnPointReached (int index)
	{
		// The remote copy carries the player name and goes only to Others. The local player gets a
		// shorter message on the next line.
		photonView.RPC("RPC_TurnPointReached", PhotonTargets.Others, PhotonNetwork.player.name + " has completed task#" + index);	
		SendMessageUpwards("showText", "Completed task#" + index ); 
	}
	
	[RPC]
	void RPC_TurnPointReached (string text)
	{
		SendMessageUpwards("showText", text ); 
	}
	
	void RaceFinished ()
	{
		photonView.RPC("RPC_RaceFinished", PhotonTargets.Others, PhotonNetwork.player.name + " has finished the race.");
		SendMessageUpwards("showText", "Race finished!" );
	}
	
	[RPC]
	void RPC_RaceFinished (string text)
	{
		SendMessageUpwards("showText", text );
	}

}
