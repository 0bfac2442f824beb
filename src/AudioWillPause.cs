/***
 * AudioWillPause
 * Handle audio and pause it when required. It is useful for pausing the audio effect during pause
 *	I am not expert in audio, but this really works for me and help me a lot.
 */

using UnityEngine;

public class AudioWillPause : MonoBehaviour {
	
	// Shared Variable //
	public bool PauseStatus;
	
	/////////////////
	
	// Called once when the physir Manager changes the pause status (Pause or Unpause)
	// Then it call the method "Pause" while parsing the value (true or false), if true, it mute the audio
	private void Pause(bool status){
		// Private, so it is reached only by SendMessage or BroadcastMessage; true mutes this
		// AudioSource, false unmutes it.
		PauseStatus = status;
		audio.mute = status;
		
	}
}
