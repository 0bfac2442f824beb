/*
 * Keeps graphics settings in static fields and persists them in PlayerPrefs under keys equal to
 * the field names. SaveSettings writes all seven values; LoadSettings restores them only if a
 * saved TextureResolution exists, and otherwise falls back to LoadDefault, which sets the same
 * values as the field initializers.
 */
using UnityEngine;

public class GlobalGraphic : MonoBehaviour {

	public static int   TextureResolution    = 1;		// high
	public static float VisibilityDistance   = 35000;	// high
	public static float CloudVisDistance     = 20000;	// high
	public static float ThermalVisDistance   = 10000;	// high
    public static float DefaultPilotFOV      = 60;
    public static int   EnvFog               = 1;		// high
    public static int   EnableShadow         = 1;		// high 
	
	public static void SaveSettings(){
		PlayerPrefs.SetInt("TextureResolution", TextureResolution);
        PlayerPrefs.SetFloat("VisibilityDistance", VisibilityDistance);
        PlayerPrefs.SetFloat("CloudVisDistance", CloudVisDistance);
        PlayerPrefs.SetFloat("ThermalVisDistance", ThermalVisDistance);
        PlayerPrefs.SetFloat("DefaultPilotFOV", DefaultPilotFOV);
        PlayerPrefs.SetInt("EnvFog", EnvFog);
        PlayerPrefs.SetInt("EnableShadow", EnableShadow);		
	}
	
	public static void LoadSettings(){
		// Only TextureResolution is checked, so the other keys are expected to have been written
		// together by SaveSettings; GetInt and GetFloat return 0 for any key that is missing.
		if (PlayerPrefs.HasKey("TextureResolution")){
			Debug.Log("Loading Saved Graphic Settings");
            TextureResolution = PlayerPrefs.GetInt("TextureResolution");
            VisibilityDistance = PlayerPrefs.GetFloat("VisibilityDistance");
            CloudVisDistance = PlayerPrefs.GetFloat("CloudVisDistance");
            ThermalVisDistance = PlayerPrefs.GetFloat("ThermalVisDistance");
            DefaultPilotFOV = PlayerPrefs.GetFloat("DefaultPilotFOV");
            EnvFog = PlayerPrefs.GetInt("EnvFog");
            EnableShadow = PlayerPrefs.GetInt("EnableShadow");
		}else{
			LoadDefault();
		}
	}
	
	/// <summary>
	/// Keep these equal to the initializers above, or a fresh start and an explicit reset give
	/// different settings.
	/// </summary>
	public static void LoadDefault(){
		Debug.Log("Loading Default Graphic Settings");
		
		TextureResolution = 1;
        VisibilityDistance = 35000;
        CloudVisDistance = 20000;
        ThermalVisDistance = 10000;
        DefaultPilotFOV = 60;
        EnvFog = 1;
        EnableShadow = 1;
	}
}
