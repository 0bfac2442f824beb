/*
 * At start, sets the Photon send rates, keeps the screen awake and targets 60 frames per second.
 * It then loads the graphic and input settings, writes values derived from them into PlayerPrefs
 * for other scripts to read, and turns fog on only when EnvFog is 1.
 */
using UnityEngine;

public class PlatformSettings : MonoBehaviour {

	public Light sunLight;
	
	// Use this for initialization
	void Start () {

		PhotonNetwork.sendRate = 10;
		PhotonNetwork.sendRateOnSerialize = 5;
	
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		Application.targetFrameRate = 60;
		
		GlobalGraphic.LoadSettings ();
		GlobalInput.LoadSettings ();

		// Bands shrink as the divisor grows: a visibility distance of 30000 gives 10000, 6000,
		// about 4286 and 3000.
		PlayerPrefs.SetFloat (Utils.keyBackgroundMaxDistance, GlobalGraphic.VisibilityDistance / 3f );		
		PlayerPrefs.SetFloat (Utils.keyFarMaxDistance, GlobalGraphic.VisibilityDistance / 5f );
		PlayerPrefs.SetFloat (Utils.keyMiddleMaxDistance, GlobalGraphic.VisibilityDistance / 7f );
		PlayerPrefs.SetFloat (Utils.keyCloseMaxDistance, GlobalGraphic.VisibilityDistance / 10f );
		
		PlayerPrefs.SetInt (Utils.keyTextureResolution, GlobalGraphic.TextureResolution );
		
		// LODTerrain reads these two values: level 2 up to half the visibility distance, and level
		// 3 up to the full distance.
		PlayerPrefs.SetFloat (Utils.keyTerrainLOD2MaxDistance, GlobalGraphic.VisibilityDistance / 2f);
		PlayerPrefs.SetFloat (Utils.keyTerrainLOD3MaxDistance, GlobalGraphic.VisibilityDistance ); 

		PlayerPrefs.SetFloat (Utils.keyCloudMaxDistance, GlobalGraphic.CloudVisDistance ); 
		PlayerPrefs.SetFloat (Utils.keyThermalVisualDistance, GlobalGraphic.ThermalVisDistance ); 

		PlayerPrefs.SetFloat (Utils.keyViewDefaultFOV, GlobalGraphic.DefaultPilotFOV);

		if(GlobalGraphic.EnvFog == 1){
			RenderSettings.fog = true;
		}
		else{
			RenderSettings.fog = false;
		}
	}
}
