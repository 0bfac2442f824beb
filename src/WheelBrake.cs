/*
 * Brakes one wheel with a torque that jumps to the maximum on a brake button hold and then eases
 * back toward a small minimum.
 */
using UnityEngine;

public class WheelBrake : MonoBehaviour {

	public float maxBrakeTorque=250;
	float minBrakeTorque = 10;
	public Rigidbody myRigid;
	public WheelCollider wc;
	public float brakeTorque;
	float spd;
	TouchReceiver touchBrakeButton;
	void Start () {
		touchBrakeButton = (GameObject.FindGameObjectWithTag("uiControlWheelBrake")).GetComponent<TouchReceiver>();
		touchBrakeButton.touchEventTarget = GameObject.FindGameObjectWithTag("Player");
	}
	void TouchDown (string source)
	{
		if(source == "brake")
		brakeTorque = maxBrakeTorque;
	}
	void FixedUpdate () {
		// Each physics step closes a share of the gap set by the step time: with a 0.02 step, 250
		// becomes 245.2.
		brakeTorque = Mathf.Lerp(brakeTorque, minBrakeTorque, Time.deltaTime*1.0f);
		wc.brakeTorque = brakeTorque;
	}
}
