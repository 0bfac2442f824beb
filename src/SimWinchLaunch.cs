/*
 * Aims the winch at the glider each physics step and, once engaged, pulls the glider toward the
 * winch at the hook point. Release is broadcast as ReleaseHook through the flight environment on a
 * "hook" tap, when the cable comes within 20 degrees of vertical, or when the glider is more than
 * 1000 above the winch. ReleaseHook then tells the glider hookReleased and drops it.
 */
using UnityEngine;
using System.Collections;

public class SimWinchLaunch : MonoBehaviour {

	public GameObject FlightEnvironment;
	public Rigidbody glider;
	public Transform winchHook;
	
	public bool release = true;
	public float powerFactor = 0.4f;
	public TouchReceiver touchHookRelease;

	private Transform t;
	
	private float maxAltitude = 1000f;

	public float angle;
	
	// Use this for initialization
	void Start () {
		t = transform;	
		touchHookRelease = GameObject.FindGameObjectWithTag("uiControlHook").GetComponent<TouchReceiver>();
		// Taps on the hook control are then sent here and arrive in TouchTap.
		touchHookRelease.touchEventTarget = gameObject;
		
		FlightEnvironment = GameObject.FindGameObjectWithTag("FlightEnvironment");
	}
	
	IEnumerator StartLauncher () {
		yield return new WaitForSeconds(2.0f);	
		// release starts true, so there is no pull until this runs two seconds after the coroutine
		// starts.
		release = false;
	}
	
	void TouchTap(string source){
		if (source == "hook"){
			FlightEnvironment.BroadcastMessage("ReleaseHook");
		}
	}
	
	void FixedUpdate () {
		
		if (glider){
			
			t.LookAt(glider.gameObject.transform);
			
			// This works out to the cable's angle from vertical: level is 90, and a glider at 75
			// degrees elevation gives 15, which triggers release.
			angle = -ContAngle (t.forward,Vector3.up, t.right);
			
			if ((angle < 20 && !release) || (glider.position.y - t.position.y > maxAltitude )) {
				FlightEnvironment.BroadcastMessage("ReleaseHook");
			}
			
			if (!release && winchHook != null){
				// forward points from the winch to the glider, so the negated vector pulls toward
				// the winch with a magnitude of powerFactor; applying it at the hook also turns
				// the glider.
				Vector3 pullDirection = -t.forward * powerFactor;
				glider.AddForceAtPosition(pullDirection, winchHook.position);	
			}
		}
	}
	
	void ReleaseHook(){
		if (glider){
			glider.gameObject.BroadcastMessage("hookReleased", true);
			// Clearing the glider stops the physics step and makes further broadcasts do nothing.
			glider = null;
			if (winchHook){
				winchHook = null;
			}
			release = true;
		}
	}
	
	/// <summary>
	/// Clears the launch the same way, but without telling the glider.
	/// </summary>
	void GameRestart(){
		if (glider){
			glider = null;
			if (winchHook){
				winchHook = null;
			}
			release = true;
		}
	}
	
	float ContAngle(Vector3 fwd, Vector3 targetDir, Vector3 upDir){
		float angle = Vector3.Angle(fwd, targetDir);
		
		if (AngleDir(fwd, targetDir, upDir) == -1){
			return -angle;	
		}else{
			return angle;	
		}
	}
	
	/// <summary>
	/// Gives the sign of (fwd × targetDir) · up: 1, −1, or 0 when the vectors are parallel.
	/// </summary>
	float AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up){
		Vector3 perp = Vector3.Cross(fwd, targetDir);
		float dir = Vector3.Dot(perp, up);
		
		if ( dir > 0.0) {
			return 1.0f;
		} else if (dir < 0.0) {
			return -1.0f;
		} else {
			return 0.0f;
		}
	}
		
}
