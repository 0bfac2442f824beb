using UnityEngine;

public class CameraController : MonoBehaviour
{
	/// <summary>
	/// Only the active camera's AudioListener is enabled, so one listener hears at a time.
	/// </summary>
	public void EnableCamera(){
		
		AudioListener audioListener = gameObject.GetComponent<AudioListener>();	// Enable the audio of camera when the player control it
		if(audioListener){
			audioListener.enabled = true;
		}
		
		camera.enabled = true;
	}

	public void DisableCamera(){

		// Mute the audio that come from camera
		// Since only one camera is running, then it is good to mute other camera audio

		AudioListener audioListener = gameObject.GetComponent<AudioListener>();	// Disable the audio of camera when the player no longer control it
		if(audioListener){
			audioListener.enabled = false;
		}
		
		camera.enabled = false;
	}
	
	public void IgnoreGUILayer(){
		// Expects a GUILayer on this object.
		GUILayer guiLayer = GetComponent<GUILayer>();
		guiLayer.enabled = false;
	}
	
	
	

}
