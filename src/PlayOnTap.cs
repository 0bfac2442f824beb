/*
 * Plays the object's AudioSource on any tap, unless there is none or it is already playing.
 */
using UnityEngine;

public class PlayOnTap : MonoBehaviour {

	void TouchTap(string source)
	{
		if (GetComponent<AudioSource>() != null) 
		{
			if(!this.GetComponent<AudioSource>().isPlaying){
				GetComponent<AudioSource>().Play ();
			}
		}
	}
}
