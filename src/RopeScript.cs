/*
 * Keeps a rope's end on the launcher that has a glider attached, searching by tag until it finds
 * one. The rope is hidden on hook release, and GameRestart clears the attachment so the search
 * runs again.
 */
using UnityEngine;

public class RopeScript : MonoBehaviour {
	
	public Transform ropeEnd;
	
	public Transform attachObject;
	public GameObject renderGO;
	
	void hookReleased () {
		renderGO.SetActive(false);
	}
	
	void GameRestart () {
		attachObject = null;
		
		renderGO.SetActive(true);
		
	}
	
	// Update is called once per frame
	void Update () {
		// The tag search repeats every frame until a winch with a glider is found.
		if ( attachObject == null ) {
			GameObject[] launchers = GameObject.FindGameObjectsWithTag("Launcher");
			
			foreach ( GameObject launcher in launchers ) {
				SimWinchLaunch winch = launcher.GetComponent<SimWinchLaunch>();
				if ( winch ) {
					if ( winch.glider != null ) {
						attachObject = winch.transform;
						renderGO.SetActive(true);
					}
				}
			}
		}


		// Without both ends, the rope visual is hidden on every frame.
		if ( ropeEnd != null  && attachObject != null ) {		
			
			ropeEnd.position = attachObject.position;
		}else {
			renderGO.SetActive(false);
		}
		
	}
}
