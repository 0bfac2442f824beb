using UnityEngine;

public class GameStartPanelScript : MonoBehaviour {
	public FlightInstructor flightInstructor;
	public GameObject FlightEnvironmentObject;
	public CameraManager cameraManager;
	public CameraMover cameraMover;
	public NaviText naviText;
	bool lessonGiven;
	
	/* Use this for initialization*/
	void Start () {
		cameraMover.SetCurrentPos(0);
	}
	
	void TouchTap(string source){
		FlightEnvironmentObject.BroadcastMessage("AccelerometerCalibrate");
		cameraManager.ActiveCamera(0);
		cameraMover.SetCurrentPos(1);
		// The instructor request is consumed by a single takeoff: the key is deleted at the next
		// start tap, once the tow and release texts have read it.
		if(lessonGiven) PlayerPrefs.DeleteKey(Utils.keyRequestInstructor);
		if(PlayerPrefs.GetInt(Utils.keyRequestInstructor) == 1){
			lessonGiven = true;
			Debug.Log("Instructor enable");
			flightInstructor.BroadcastMessage("Takeoff_Procedure");
		}else{
			flightInstructor.BroadcastMessage("LetsTakeoff");
			Debug.Log("No Instructor");
		}
	}
}
