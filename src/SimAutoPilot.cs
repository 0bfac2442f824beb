/*
 * While active, each frame it takes over elevator and aileron input on the control component.
 * Pitch attitude is steered to hold cruiseSpeed, and bank is steered to level or toward a held
 * heading, with both commands scaled down as speed rises. While inactive, it hands input back to
 * the pilot and clears the cruise speed. Both states set the same stabilisation gains.
 */
using UnityEngine;

public class SimAutoPilot : MonoBehaviour
{
	public bool activate;
	public SimAircraft aircraft;
	public SimAircraftControl control;
	public ControlStickAnimationMixing controlAnimation;
	public bool autoGear = true;
	public bool isGearUp;
	public float gearUpAGL = 10f;

	private Transform t;
	private bool autoLevel;

	public float currSpeed;
	public float cruiseSpeed;
	public float cruiseSpeedKnots;
	
	public Transform tHeading_hold;
	public float heading_hold;
	public float heading_curr;

	public float maxPitchAngle = 30f;
	private float pitchGain1 = 10;
	private float pitchGain2 = 0.2f;

	public float maxBankAngle = 30f;
	private float bankGain1 = 0.2f;
	private float bankGain2 = 0.1f;

	private float manualPitchStabGain = 2f;
	private float manualBankStabGain = 1f;

	void Awake()
	{
		t = transform;
		// A child transform stores the held heading, and its forward and up axes are the reference
		// for the bank target.
		tHeading_hold = new GameObject().transform;
		tHeading_hold.rotation = aircraft.transform.rotation;
		tHeading_hold.name = "tHeading";
		tHeading_hold.parent = t;
		tHeading_hold.localPosition = Vector3.zero;
	}

	private void StabilizationActivate()
	{
		// Cruise speed is captured from the current airspeed, at least 15 m/s, and auto-level
		// starts on.
		cruiseSpeed = aircraft.fwdAirspeed;
		if (cruiseSpeed < 15) {
			cruiseSpeed = 15;
		}
		autoLevel = true;
		activate = true;
	}

	private void StabilizationDeactivate()
	{
		autoLevel = false;
		activate = false;
	}

	void Update()
	{
		currSpeed = aircraft.fwdAirspeed;
		cruiseSpeedKnots = cruiseSpeed * 1.94384f;

		if (activate) {
			control.enablePilotInput = false;
			// Both surface inputs are divided by forward airspeed, taken as at least 1 m/s so that
			// at rest they stay finite.
			float controlSpeed = Mathf.Max(aircraft.fwdAirspeed, 1f);

			// Flying too fast pitches up: 2 m/s over cruise gives 20 degrees, clamped to 30, and
			// then inputEle = (pitch - target) * 0.2 / speed.
			float targetPitchAngle = (aircraft.fwdAirspeed - cruiseSpeed) * pitchGain1;
			if (targetPitchAngle > maxPitchAngle)
				targetPitchAngle = maxPitchAngle;
			if (targetPitchAngle < -maxPitchAngle)
				targetPitchAngle = -maxPitchAngle;
			control.inputEle = (aircraft.pitchAngle - targetPitchAngle) * pitchGain2 / controlSpeed;

				heading_curr = aircraft.transform.eulerAngles.y;
				// A heading_hold of -1 re-seeds the holder from the current heading; otherwise
				// heading_hold just mirrors the holder's yaw.
				if (heading_hold == -1) {
				tHeading_hold.eulerAngles = new Vector3(0, heading_curr, 0);
			}
			heading_hold = tHeading_hold.eulerAngles.y;

			float targetBankAngle;
			if (autoLevel) {
				targetBankAngle = 0;
			} else {
				targetBankAngle = Utils.ContAngle(t.forward, tHeading_hold.forward, -tHeading_hold.up) * bankGain1;
			}

			if (targetBankAngle > maxBankAngle)
				targetBankAngle = maxBankAngle;
			if (targetBankAngle < -maxBankAngle)
				targetBankAngle = -maxBankAngle;


			float bankAngleDiff = (aircraft.bankAngle - targetBankAngle) / controlSpeed;
			control.inputAil = bankAngleDiff * bankGain2;

			control.pitchGain = manualPitchStabGain;
			control.bankGain = manualBankStabGain;

		} else {
			control.enablePilotInput = true;
			cruiseSpeed = 0;
			control.pitchGain = manualPitchStabGain;
			control.bankGain = manualBankStabGain;
		}
	}

	void GameRestart()
	{
		isGearUp = false;
	}

}
