/*
 * Copies the build configuration chosen in the inspector into global state. Awake writes mode,
 * distribution and platform into GlobalGeneric statics and the version into Utils.gameVersion, so
 * they are set before other components' Start methods read them. Start stores demo mode (1 for
 * Free, 0 for Full) and two store links in PlayerPrefs: the current edition's link and the full
 * edition's link, which are the same in Full mode. ExecuteInEditMode makes this also run in the
 * editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GameModeManager : MonoBehaviour {
	
	public enum GameMode {
		Free,Full
	}
	
	public enum Distribution{
		Xtreme1, Xtreme2
	}
	
	public enum DevicePlatform{
		Android, Amazon, IOS, MAC, WIN
	}
	
	public Distribution gameDistribution;
	public GameMode gameMode = GameMode.Full;
	public string GameVersion;
	public bool TestResetPlayerPrefs=false;
	public DevicePlatform devPlatform = DevicePlatform.IOS;
	public bool apply = false;
	
	
	void Awake(){
		GlobalGeneric.gameMode = gameMode;
		GlobalGeneric.gameDistribution = gameDistribution;
		GlobalGeneric.gamePlatform = devPlatform;
		Utils.gameVersion = GameVersion;

	}
	
	// Use this for initialization
	void Start () {
		
		if(gameMode == GameMode.Full){
			PlayerPrefs.SetInt(Utils.keyDemoMode, 0);
		}else{
			PlayerPrefs.SetInt(Utils.keyDemoMode, 1);
		}
		
		// MAC and WIN have no case, so the stored links stay as they were.
		switch(devPlatform){
		case DevicePlatform.Android: /* GOOGLE PLAY */
			if(gameMode == GameMode.Free){
				PlayerPrefs.SetString(Utils.keyAppStoreURL, Utils.AND_FREE_AppStoreURL);
				PlayerPrefs.SetString(Utils.keyAppStoreURL_Full, Utils.AND_FULL_AppStoreURL);
			}else if(gameMode == GameMode.Full){
				PlayerPrefs.SetString(Utils.keyAppStoreURL, Utils.AND_FULL_AppStoreURL);
				PlayerPrefs.SetString(Utils.keyAppStoreURL_Full, Utils.AND_FULL_AppStoreURL);
			}
			break;
		case DevicePlatform.Amazon: /** AMAZON STORE **/
			if(gameMode == GameMode.Free){
				PlayerPrefs.SetString(Utils.keyAppStoreURL, Utils.AMA_FREE_AppStoreURL);
				PlayerPrefs.SetString(Utils.keyAppStoreURL_Full, Utils.AMA_FULL_AppStoreURL);
			}else if(gameMode == GameMode.Full){
				PlayerPrefs.SetString(Utils.keyAppStoreURL, Utils.AMA_FULL_AppStoreURL);
				PlayerPrefs.SetString(Utils.keyAppStoreURL_Full, Utils.AMA_FULL_AppStoreURL);
			}
			break;
		case DevicePlatform.IOS:
			if(gameMode == GameMode.Free){
				PlayerPrefs.SetString(Utils.keyAppStoreURL, Utils.IOS_FREE_AppStoreURL);
				PlayerPrefs.SetString(Utils.keyAppStoreURL_Full, Utils.IOS_FULL_AppStoreURL);
			}else if(gameMode == GameMode.Full){
				PlayerPrefs.SetString(Utils.keyAppStoreURL, Utils.IOS_FULL_AppStoreURL);
				PlayerPrefs.SetString(Utils.keyAppStoreURL_Full, Utils.IOS_FULL_AppStoreURL);
			}
			break;
		}
	}
}
