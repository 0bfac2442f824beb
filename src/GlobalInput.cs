/*
 * Holds input sensitivities as static multipliers that default to 1 and persists them in
 * PlayerPrefs under keys named like the fields. LoadSettings restores all seven only when
 * inputAilSense was saved, otherwise LoadDefault resets them to 1.
 */
using UnityEngine;

public class GlobalInput : MonoBehaviour {

	public static float inputAilSense      = 1f;
    public static float inputEleSense      = 1f;
    public static float inputRudSense      = 1f;
    public static float inputThrottleSense = 1f;
	public static float inputHeadYawSense  = 1f;
    public static float inputHeadPitchSense= 1f;
    public static float inputLookZoomSense = 1f;
    /// <summary>
    /// useZInput is not saved, loaded or reset by these methods, so it keeps its last value for the
    /// life of the process.
    /// </summary>
    public static bool useZInput           = false;
	
	public static void SaveSettings(){
		PlayerPrefs.SetFloat("inputAilSense", inputAilSense);
        PlayerPrefs.SetFloat("inputEleSense", inputEleSense);
        PlayerPrefs.SetFloat("inputRudSense", inputRudSense);
        PlayerPrefs.SetFloat("inputThrottleSense", inputThrottleSense);
        PlayerPrefs.SetFloat("inputHeadYawSense", inputHeadYawSense);
        PlayerPrefs.SetFloat("inputHeadPitchSense", inputHeadPitchSense);
        PlayerPrefs.SetFloat("inputLookZoomSense", inputLookZoomSense);		
	}
	
	public static void LoadSettings(){
		// Only the first key is checked; any other missing key would read as 0 through GetFloat.
		if (PlayerPrefs.HasKey("inputAilSense")){
			inputAilSense      =  PlayerPrefs.GetFloat("inputAilSense");
            inputEleSense      =  PlayerPrefs.GetFloat("inputEleSense");
            inputRudSense      =  PlayerPrefs.GetFloat("inputRudSense");
            inputThrottleSense =  PlayerPrefs.GetFloat("inputThrottleSense");
            inputHeadYawSense  =  PlayerPrefs.GetFloat("inputHeadYawSense");
            inputHeadPitchSense=  PlayerPrefs.GetFloat("inputHeadPitchSense");
            inputLookZoomSense =  PlayerPrefs.GetFloat("inputLookZoomSense");
		}else{
			LoadDefault();
		}
	}
	
	public static void LoadDefault(){
		inputAilSense      = 1f;
		inputEleSense      = 1f;
		inputRudSense      = 1f;
		inputThrottleSense = 1f;
		inputHeadYawSense  = 1f;
		inputHeadPitchSense= 1f;
		inputLookZoomSense = 1f;
	}
}
