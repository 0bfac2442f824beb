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
	
	// The game's pause and resume reach the glider as GamePause and GameResume; they call "Pause", true mutes the audio
	void GamePause(){ Pause(true); }
	void GameResume(){ Pause(false); }
	private void Pause(bool status){
		// Private, so it is reached only by SendMessage or BroadcastMessage; true mutes this
		// AudioSource, false unmutes it.
		PauseStatus = status;
		audio.mute = status;
		
	}
}
