/*
 * Process-wide settings kept as statics: edition and platform are written by
 * GameModeManager.Awake, and the instrument units default to Imperial and are read by
 * InstrumentManager.
 */
using UnityEngine;

public class GlobalGeneric : MonoBehaviour {
	public enum InstrumentType{
		Imperial, Metric
	}
	
	public static GameModeManager.Distribution gameDistribution;
	public static GameModeManager.GameMode gameMode;
	public static GameModeManager.DevicePlatform gamePlatform;
	
	public static GlobalGeneric.InstrumentType instrumentType = InstrumentType.Imperial;
}
