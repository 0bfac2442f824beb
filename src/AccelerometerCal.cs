/*
 * Records the device's current tilt as the neutral control position: AccelerometerCalibrate reads
 * the accelerometer once, scales it by the global sensitivities and gives the offsets to control,
 * choosing z or y for pitch. Landscape autorotation stays locked until OnDestroy.
 */
using UnityEngine;

//Script to control aircraft using Accelerometer Calibration

public class AccelerometerCal : MonoBehaviour {
	public float x_Cal;
	public float y_Cal;
	public float z_Cal;
	
	public GameObject FlightEnv;
	
	public SimAircraftControl control;

	// Use this for initialization
	public void Start () {
		FlightEnv = GameObject.FindGameObjectWithTag("FlightEnvironment");
	}

	// Adjust inputs from accelerometer
	public void AccelerometerCalibrate () {
		FlightEnv.BroadcastMessage("showText", "Controls Calibrated");
				
		float x = Input.acceleration.x;
		float y = Input.acceleration.y;
		float z = Input.acceleration.z;

		// With the z reading above 0.5 in size, e.g. z = -0.8, pitch comes from y instead of z.
		if (Mathf.Abs(z) > 0.5f) {
			GlobalInput.useZInput = false;
		}
		else {
			GlobalInput.useZInput = true;
		}

		Screen.autorotateToLandscapeRight = false;
		Screen.autorotateToLandscapeLeft = false;

		y_Cal = y * GlobalInput.inputEleSense;
		z_Cal = z * GlobalInput.inputEleSense;
		x_Cal = x * GlobalInput.inputAilSense;
		
		if (GlobalInput.useZInput) {
			control.pitchCalibrate = z_Cal;
		} else {	
			// Portrait landscape mode
			if (z > 0) {
				// Elevator sensitivity takes the opposite sign of z, e.g. z = 0.7 makes it
				// negative.
				GlobalInput.inputEleSense = -Mathf.Abs(GlobalInput.inputEleSense);
			} else {
				GlobalInput.inputEleSense = Mathf.Abs(GlobalInput.inputEleSense);
			}
			
			control.pitchCalibrate = y_Cal;
		}
		
		control.bankCalibrate = x_Cal;
		
	}

	void OnDestroy(){
		// restore device autorotation to screen
		Screen.autorotateToLandscapeLeft = true; //allow upsidedown landscape rotation
		Screen.autorotateToLandscapeRight = true;
	}
	
}
