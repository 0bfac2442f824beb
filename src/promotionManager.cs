/*
 * Back returns the menu camera to position 1; the download tap opens the full version's store
 * page.
 */
using UnityEngine;

public class promotionManager : MonoBehaviour {

	public CameraMover camMover;
	void TouchTap(string source) {
		
		switch (source) {
				
		case "tapBack":
			camMover.SetCurrentPos(1);
			break;
	
		case "tapDownloadFullVersion":
			Utils.OpenAppStorePage_Full();
			break;
		}
	}
}
