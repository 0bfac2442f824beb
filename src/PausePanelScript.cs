/*
 * Handles taps on the pause panel. Resume broadcasts GameResume to the flight environment,
 * activates camera 0 and moves the camera mover to position 1. End and Restart move it to position
 * 3, wait one second, then broadcast GameStop or GameRestart.
 */
using UnityEngine;
using System.Collections;

public class PausePanelScript : MonoBehaviour {

	public GameObject FlightEnvironmentObject;
	public CameraManager cameraManager;
	public CameraMover cameraMover;

	public IEnumerator TouchTap(string source) {
	
		switch (source) {
			
			case "tapResume":
				FlightEnvironmentObject.BroadcastMessage("GameResume");
				cameraManager.ActiveCamera(0);
				cameraMover.SetCurrentPos(1);
				break;
			
			case "tapEndGame":
				cameraMover.SetCurrentPos(3);
				yield return new WaitForSeconds(1f);
				FlightEnvironmentObject.BroadcastMessage("GameStop");
				break;
			
			case "tapRestartGame":
				cameraMover.SetCurrentPos(3);
				yield return new WaitForSeconds(1f);
				FlightEnvironmentObject.BroadcastMessage("GameRestart");  
				break;	
		}
		
		yield return new WaitForSeconds(0);
	}
		
		

}
