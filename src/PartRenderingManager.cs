/*
 * One second after start, reads the texture-resolution setting. For value 1, 2 or 3, it
 * deactivates that level's disable list and then activates its enable list; other values change
 * nothing.
 */
using UnityEngine;

public class PartRenderingManager : MonoBehaviour {
	 
	public GameObject[] PartsToDisable_FullRes;
	public GameObject[] PartsToDisable_HalfRes;
	public GameObject[] PartsToDisable_QuatRes;

	public GameObject[] PartsToEnable_FullRes;
	public GameObject[] PartsToEnable_HalfRes;
	public GameObject[] PartsToEnable_QuatRes;

	// Use this for initialization
	void Start () {
		Invoke("Once", 1f);
	}

	void Once(){

		int res = PlayerPrefs.GetInt (Utils.keyTextureResolution);
		switch (res) {
			
			case 1: //full res
				foreach(GameObject g in PartsToDisable_FullRes){
					g.SetActive(false);
				}

				// Enabling runs after disabling, so an object listed in both ends up active.
				foreach(GameObject g in PartsToEnable_FullRes){
					g.SetActive(true);
				}

				break;
			
			case 2: //half res
				foreach(GameObject g in PartsToDisable_HalfRes){
					g.SetActive(false);
				}
				
				foreach(GameObject g in PartsToEnable_HalfRes){
					g.SetActive(true);
				}

				break;
			
			case 3: //quat res
				foreach(GameObject g in PartsToDisable_QuatRes){
					g.SetActive(false);
				}
				
				foreach(GameObject g in PartsToEnable_QuatRes){
					g.SetActive(true);
				}
				break;
		}
	}
}
