using UnityEngine;

public class GameStartPanelScript : MonoBehaviour {
	public FlightInstructor flightInstructor;
	public GameObject FlightEnvironmentObject;
	public CameraManager cameraManager;
	public CameraMover cameraMover;
	public NaviText naviText;
	
	/* Use this for initialization*/
	void Start () {
		cameraMover.SetCurrentPos(0);
	}
	
	void TouchTap(string source){
		FlightEnvironmentObject.BroadcastMessage("AccelerometerCalibrate");
		cameraManager.ActiveCamera(0);
		cameraMover.SetCurrentPos(1);
		// The instructor request is consumed by a single takeoff, because the key is deleted
		// below.
		if(PlayerPrefs.GetInt(Utils.keyRequestInstructor) == 1){
			Debug.Log("Instructor enable");
			flightInstructor.BroadcastMessage("Takeoff_Procedure");
		}else{
			flightInstructor.BroadcastMessage("LetsTakeoff");
			Debug.Log("No Instructor");
		}
		
		PlayerPrefs.DeleteKey(Utils.keyRequestInstructor);
	}
}
