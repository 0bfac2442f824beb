using UnityEngine;

public class CameraManager : MonoBehaviour
{
	
	public CameraController[] cameraControllers;
	
	/// <summary>
	/// Starting camera; must be a valid index into cameraControllers.
	/// </summary>
	public int index;

	private GameObject player;

	private void Start(){
		player = GameObject.FindGameObjectWithTag ("Player");
		Resources.UnloadUnusedAssets ();

		// If no player exists yet, ActiveCamera returns and no camera is switched.
		ActiveCamera (index);
	}
	
	private void TouchTap(string source){

		if(player == null){
			
			player = GameObject.FindGameObjectWithTag ("Player");
			
			if(player == null){
				return;
			}
		}

		// Switch the the camera interaction
		// It is useful for people who want to record the game play :P
		switch(source){
			case "viewSwitch":{
				index++;

				// Wraps around, e.g. with 3 cameras index 2 goes to 0.
				if(index >= cameraControllers.Length){
					index = 0;
				}
				
				ActiveCamera(index);
				break;
			}
			case "zoomPanPad":{
				player.BroadcastMessage("ResetZoomPan");
				
				ResetViewAllCamera();
				break;
			}
		}
	}
	
	public void ActiveCamera(int index){
		
		if(player==null){
			return;
		}
		
		// Broadcast all this message before disable camera
		player.BroadcastMessage("ResetZoomPan");
		ResetViewAllCamera();

		DisableAllCamera();// Disable all camera first

		// BroadcastMessage also reaches children of the controller.
		cameraControllers[index].BroadcastMessage("EnableCamera");// then, enable the required camera, if the default is 0, the first camera will be enable automatically
	}
	
	public void DisableAllCamera(){

		foreach(CameraController c in cameraControllers){
			c.BroadcastMessage("DisableCamera");// Disable the camera one by one from the CameraControllerList
		}
	}
	
	/// <summary>
	/// AudioListener.pause is global and affects every listener.
	/// </summary>
	public void MuteAllCamera(bool setting){

		// Mute all audio from the camera
		AudioListener.pause = setting;
	}
	
	public void ResetViewAllCamera(){
		
		foreach(CameraController c in cameraControllers){

			// Not all camera has ResetZoom option, so it's good to put the parameter in the last, so it the camera is not included, it won't reset
			c.BroadcastMessage("ResetZoom", SendMessageOptions.DontRequireReceiver);
		}
	}

	// Aply shaking to all camera
	public void ShakeCameraInOneSecond(float val){
		foreach(CameraController c in cameraControllers){
			// Uses the default options, so a controller without ShakeCameraInOneSecond logs an
			// error.
			c.BroadcastMessage("ShakeCameraInOneSecond", val);
		}
	}
}
