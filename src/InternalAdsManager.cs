/*
 * Opens the store page for the running platform when a tap's source equals this object's name. The
 * URL comes from the inspector field matching GlobalGeneric.gamePlatform; for MAC or WIN none of
 * the fields is chosen.
 */
using UnityEngine;

public class InternalAdsManager : MonoBehaviour {
	public string APPLE_url = "https://itunes.apple.com/us/app/xtreme-soaring-3d/idYOUR_APP_ID?ls=1&mt=8";
	public string GOOGLE_url = "https://play.google.com/store/apps/details?id=YOUR_PACKAGE_ID";
	public string AMAZON_url = "http://www.amazon.com/gp/mas/dl/android?p=YOUR_PACKAGE_ID";

	void TouchTap(string source){
		if(source == gameObject.name){
			string url = string.Empty;
			/** IOS DEVICE **/
			if(GlobalGeneric.gamePlatform == GameModeManager.DevicePlatform.IOS){
				url = APPLE_url;
			}
			/** ANDROID DEVICE **/
			if(GlobalGeneric.gamePlatform == GameModeManager.DevicePlatform.Android){
				url = GOOGLE_url;
			}
			
			if(GlobalGeneric.gamePlatform == GameModeManager.DevicePlatform.Amazon){
				url = AMAZON_url;
			}
			
			Application.OpenURL(url);
		}
	}
}
