/*
 * At start, reads two one-shot PlayerPrefs entries. The skip-splash flag moves the camera past the
 * splash to position 1, and a stored return message is shown for five seconds. Both entries are
 * deleted once read. A tap on the background also moves on to position 1.
 */
using UnityEngine;
using System.Collections;

public class splashManager : MonoBehaviour {

	public CameraMover camMover;
	public TextMesh returnMessage;

	void Start() {
		
		if (PlayerPrefs.HasKey (Utils.keySkipSplash)) {
			// Deleting it means the splash shows again on the next visit unless another scene sets
			// the flag, as the location menu's Main Menu tap does.
			PlayerPrefs.DeleteKey (Utils.keySkipSplash);
			camMover.SetCurrentPos(1);
		}


		if (PlayerPrefs.HasKey (Utils.keyReturnMessage)) {
			string msg = PlayerPrefs.GetString(Utils.keyReturnMessage);
			PlayerPrefs.DeleteKey (Utils.keyReturnMessage);
			this.BroadcastMessage("ShowReturnMessage", msg);
		} else {
			returnMessage.text = string.Empty;
			returnMessage.gameObject.SetActive(false);
		}
	}

	IEnumerator ShowReturnMessage(string msg){

		returnMessage.text = msg;
		returnMessage.gameObject.SetActive(true);

		yield return new WaitForSeconds(5f);
		
		returnMessage.text = string.Empty;
		returnMessage.gameObject.SetActive(false);
	}

	void TouchTap(string source)
	{
		switch (source) {
			
		case "backGround":
			camMover.SetCurrentPos(1);
			break;
		}
	}		
}
