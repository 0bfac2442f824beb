/*
 * SendRaceData calls ReceiveRaceData on every other client with this player's name, turn point
 * index 1 and distance 10.
 */
using UnityEngine;


public class RaceData : Photon.MonoBehaviour{
	
	
	// Use this for initialization
	void Start () {
	}
	
	void SendRaceData () {
		photonView.RPC("ReceiveRaceData", PhotonTargets.Others, PhotonNetwork.player.name, 1, 10.0f );
	}
	
	[RPC]
	void ReceiveRaceData (string name, int turnPoinIndex, float distance) {
	}
	 
}
