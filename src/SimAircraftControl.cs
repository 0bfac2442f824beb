/*
 * Each physics step turns pilot input from the device accelerometer, keyboard axes and touch
 * controls into surface deflections. When enablePilotInput is off, it uses inputAil and inputEle
 * written by another component such as SimAutoPilot instead. Aileron and elevator commands are
 * scaled down with airspeed and combined with roll and pitch rate damping, while rudder and
 * spoilers are set directly. Start points the tagged touch controls at this object so their taps
 * reach TouchTap, which steps the flaps and elevator trim.
 */
using UnityEngine;

public class SimAircraftControl : MonoBehaviour
{
	public LayerMask tesLayerMask;

	public SimAircraft aircraft;

	public bool hookReleased;

	public float bankGain;
	public float bankOffset;
	public float pitchGain;
	public float pitchOffset;

	public SimAirfoil ailLeft;
	public SimAirfoil ailRight;
	public SimAirfoil eleLeft;
	public SimAirfoil eleRight;
	public SimAirfoil rudder;
	public SimAirfoil[] spoilers;
	public SimAirfoil[] flaps;

	private float EleInputTrim = 0f;
	private string AilInputAxis = "Keyboard Ailerons";
	private float AilInputGain = -200f;
	private string EleInputAxis = "Keyboard Elevator";
	private float EleInputGain = -2000f;
	private float controlSpeedSens = 1f;
	private float EleInputTrimMax = 0.1f;
	private float EleInputTrimStep = 0.02f;

	public float bankCalibrate;
	public float pitchCalibrate;
	public float rudderCalibrate;

	private string EleTrimInputAxis = "Keyboard Elevator Trim";
	private string RuddInputAxis = "Keyboard Rudder";
	private float RuddInputGain = -10f;
	private string SpoilerInputAxis = "Keyboard Spoilers";
	private float SpoilerInputGain = -0.2f;
	private float FlapsInputGain = 0.0025f;

	private float localControlReverse_ail = 1f;
	private float localControlReverse_ele = 1f;

	public float inputAil;
	public float inputEle;
	public float inputRud;
	private float inputRudTouch;
	public float inputSpoiler;
	public float inputFlaps;

	public TouchReceiver eleTrimTouchControl;
	public TouchReceiver rudderTouchControl;
	public TouchReceiver spoilerTouchControl;
	public GameObject[] flapsTouchControls;
	public GameObject[] trimTouchControls;

	/// <summary>
	/// flapPosition indexes these angles, and the default index 3 selects 0. Each angle is
	/// multiplied by FlapsInputGain, so index 0 gives 13 * 0.0025 = 0.0325 on every flap.
	/// </summary>
	public float[] flapsAngle = new float[]{13f, 10f, 5f, 0, -5f, -9f};
	public int flapPosition = 3;

	public bool enablePilotInput = true;
	public bool hasSpoiler = true;
	public bool hasFlap = true;

	void Start()
	{
		rudderTouchControl = GameObject.FindGameObjectWithTag("uiControlRudder").GetComponent<TouchReceiver>();
		spoilerTouchControl = GameObject.FindGameObjectWithTag("uiControlSpoiler").GetComponent<TouchReceiver>();

		if (!hasSpoiler) {
			spoilerTouchControl.gameObject.SetActive(false);
		}

		flapsTouchControls = GameObject.FindGameObjectsWithTag("uiControlFlaps");

		foreach(GameObject c in flapsTouchControls) {
			if (hasFlap) {
				c.BroadcastMessage("setTouchEventTarget", gameObject);
				c.SetActive(true);
			} else {
				c.SetActive(false);
			}
		}

		trimTouchControls = GameObject.FindGameObjectsWithTag("uiControlEleTrim");

		foreach(GameObject c in trimTouchControls) {
			c.BroadcastMessage("setTouchEventTarget", gameObject);
		}
	}

	/// <summary>
	/// Flaps step one slot per tap within the table bounds, and trim moves in 0.02 steps clamped to
	/// ±0.1. Every tap, whatever its source, reapplies the current flap angle to all flap airfoils.
	/// </summary>
	private void TouchTap(string source)
	{
		switch(source) {
		case "flapsUp":
			if (flapPosition < flapsAngle.Length - 1)
	    	flapPosition++;
			break;
		case "flapsDn":
			if (flapPosition > 0)
				flapPosition--;
			break;
		case "eleTrimUp":
			EleInputTrim = Mathf.Min(EleInputTrim + EleInputTrimStep, EleInputTrimMax);
			break;
		case "eleTrimDown":
			EleInputTrim = Mathf.Max(EleInputTrim - EleInputTrimStep, -EleInputTrimMax);
			break;
		}
		foreach(SimAirfoil c in flaps)
    	c.flap_constant = flapsAngle[flapPosition] * FlapsInputGain;
	}

	void FixedUpdate()
	{
		if (enablePilotInput) {
			inputAil = (Input.acceleration.x + Input.GetAxis(AilInputAxis)) * GlobalInput.inputAilSense - bankCalibrate;
			if (GlobalInput.useZInput)
				inputEle = -((Input.acceleration.z + Input.GetAxis(EleInputAxis)) * GlobalInput.inputEleSense - pitchCalibrate) + Input.GetAxis(EleTrimInputAxis) + EleInputTrim;
			else
				inputEle = (Input.acceleration.y + Input.GetAxis(EleInputAxis)) * GlobalInput.inputEleSense - pitchCalibrate + Input.GetAxis(EleTrimInputAxis) + EleInputTrim;
			// Touch rudder eases toward the control's value at a rate of 10 per second of fixed
			// time instead of jumping.
			inputRudTouch = Mathf.Lerp(inputRudTouch, -rudderTouchControl.output.x, Time.fixedDeltaTime * 10);
			inputRud = (inputRudTouch + Input.GetAxis(RuddInputAxis)) * GlobalInput.inputRudSense;
		}

		// Spoilers are read even while pilot input is disabled.
		inputSpoiler = spoilerTouchControl.output.y + Input.GetAxis(SpoilerInputAxis);

		// The offset shrinks as airspeed rises: inputAil 0.1 at 19 m/s gives 0.1 * -200 / 20 = -1
		// degree. The +1 keeps the divisor nonzero at rest.
		bankOffset = inputAil * AilInputGain / ((aircraft.vFuseAirSpeed.magnitude + 1) * controlSpeedSens);
		pitchOffset = inputEle * EleInputGain / ((aircraft.vFuseAirSpeed.magnitude + 1) * controlSpeedSens);

		Vector3 vAngVelLocal = transform.InverseTransformDirection(aircraft.myRigid.angularVelocity);
		float rollAngSpeed = vAngVelLocal.z;
		float pitchAngSpeed = vAngVelLocal.x;

		// Roll rate is fed back against itself through bankGain, and the right aileron mirrors the
		// left. Both elevators share one value.
		ailLeft.alpha_control = -rollAngSpeed * bankGain + bankOffset;
		ailRight.alpha_control = -ailLeft.alpha_control;

		eleLeft.alpha_control = pitchAngSpeed * pitchGain + pitchOffset;
		eleRight.alpha_control = eleLeft.alpha_control;

		rudder.alpha_control = inputRud * RuddInputGain;

		// Only negative input deploys spoilers: -1 becomes 0.2 on each one. Positive input is cut
		// to 0 inside the loop, so with no spoilers it stays as read.
		foreach (SimAirfoil c in spoilers) {
			if (inputSpoiler > 0)
				inputSpoiler = 0;
			c.spoiler_constant = inputSpoiler * SpoilerInputGain;
		}
	}
}
