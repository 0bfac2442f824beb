/*
 * Each physics step estimates the rising air where wind meets sloped terrain below the aircraft.
 * It then eases ridgeLiftSpeed toward that value, and SimAircraft takes it off the vertical
 * airspeed.
 */
using UnityEngine;

public class SimRidgeLift : MonoBehaviour
{
	public SimAircraft aircraft;
	public LayerMask terrainLayer;
	
	private Transform t;
	private RaycastHit hit;
	private Vector3 vWind;
	private float lift;

	private float liftFactor = 2f; // arbitary factor just to make the sim more interesting
	private float maxAGLfactor = 30f; // meters of elevation each meter of wind speed may increase
	private float liftSmoothFactor = 3f;

	void Start()
	{
		t = transform;
	}
	
	void FixedUpdate()
	{
		// This uses the vWind stored on the previous step. The ray reaches 30 m per m/s of wind,
		// so 150 m at 5 m/s.
		float windSpeed = vWind.magnitude;
		vWind = aircraft.vWind;
		if (windSpeed > 0 && Physics.Raycast(t.position, -Vector3.up, out hit, windSpeed * maxAGLfactor, terrainLayer.value)) {
			Debug.DrawRay(t.position, hit.normal, Color.red);
			Debug.DrawRay(t.position, vWind, Color.blue);
			// Horizontal dot of terrain normal and wind direction, times speed and 2: a normal
			// with x 0.5 and a 5 m/s wind along +x gives 5.
			lift = (hit.normal.normalized.x * vWind.normalized.x + hit.normal.normalized.z * vWind.normalized.z) * windSpeed * liftFactor;
		} else {
			lift = 0;
		}
		aircraft.ridgeLiftSpeed = Mathf.Lerp(aircraft.ridgeLiftSpeed, lift, Time.deltaTime * liftSmoothFactor);
	}

}
