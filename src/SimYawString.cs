/*
 * Turns a yaw string to show the angle between the fuselage airflow and the aircraft's nose,
 * signed around its up axis and clamped to ±80 degrees, then adds a small random wiggle to three
 * string segments.
 */
using UnityEngine;

public class SimYawString : MonoBehaviour {
	
	public SimAircraft aircraft;
	public Transform tString2;
	public Transform tString3;
	public Transform tString4;

	private Transform t;
	private Transform tAircraft;

	private float airspeed;
	private float wAngleRelative;
	private float targetY;

	// Use this for initialization
	void Start () {
	    tAircraft = aircraft.transform;
		t = transform;
	}

	void Update () {
		airspeed = aircraft.fwdAirspeed;
		
		wAngleRelative = Utils.ContAngle(aircraft.vFuseAirSpeed,tAircraft.forward, tAircraft.up);
		wAngleRelative = Mathf.Max(Mathf.Min(wAngleRelative,80f),-80f);
		
		// This mirrors the sign into 0 to 360: 30 becomes 330, and −30 becomes 30.
		if (wAngleRelative > 0f){
			wAngleRelative = 360f - wAngleRelative;	
		}else{
			wAngleRelative = - wAngleRelative;	
		}
		
		// LerpAngle takes the short way across 0/360, so 350 eases toward 10 rather than swinging
		// back through 180.
		targetY = Mathf.LerpAngle(t.localEulerAngles.y, wAngleRelative, Time.deltaTime*5.0f);
		t.localEulerAngles = new Vector3(t.localEulerAngles.x, targetY, t.localEulerAngles.z);
		
		//Animate the String
		AnimateString(tString2);
		AnimateString(tString3);
		AnimateString(tString4);
	}

	void AnimateString(Transform tString){
		float wiggle = 5f;
		// Each segment's y is set from the parent's y, moved part of the way toward a random value
		// in ±5; at 60 fps that is about 17%.
		tString.localEulerAngles = new Vector3(tString.localEulerAngles.x, Mathf.LerpAngle(t.localEulerAngles.y, Random.Range(-wiggle,wiggle), Time.deltaTime*10.0f), tString.localEulerAngles.z);	
	}
}
