/*
 * Shows altitude on up to three rotating needles, updated every 0.01 seconds. After a 3-second
 * delay, the aircraft's altitude at that moment becomes the zero point. Readings are eased toward
 * (altitude − offset) × altConvFactor, and each needle makes one full turn per 100000, 10000 and
 * 1000 units.
 */
using UnityEngine;

public class ALT : MonoBehaviour {
	public SimAircraft aircraft;
	public Transform indicator0000;
	public Transform indicator000;
	public Transform indicator00;
	public string RotateAxis = "Z";
	public bool isReverse;
	
	public float alt;
	public float ASLOffset;

	private Vector3 org00, org000, org0000;
	private float angle00, angle000, angle0000;

	private float updatePeriod = 0.01f;
	public float altConvFactor = 3.28084f;
	
	void Start () {
		InvokeRepeating("SlowUpdate", 0, updatePeriod);
		if( indicator00 ) org00 = indicator00.transform.localEulerAngles;
		if( indicator000 ) org000 = indicator000.transform.localEulerAngles;
		if( indicator0000 ) org0000 = indicator0000.transform.localEulerAngles;
		Invoke("SlowStart", 3f);
	}

	void SlowStart(){
		// Until this runs, ASLOffset is 0, so the needles show absolute altitude.
		ASLOffset = aircraft.altitude;
	}

	void SlowUpdate(){

		// Each call moves alt only a fraction (Time.deltaTime × 5) of the way to the target, so
		// the needles ease instead of jumping.
		alt = Mathf.Lerp(alt, (aircraft.altitude - ASLOffset) * altConvFactor, Time.deltaTime * 5f);
		float alt_dump;
		
		angle0000 = 360f * (alt / 100000f);
		// For example, alt 12345 gives angle0000 = 44.442°. alt_dump becomes 1, so angle000 = 360
		// × 2345 / 10000 = 84.42°. Then alt_dump becomes 12, so angle00 = 360 × 345 / 1000 =
		// 124.2°.
		alt_dump = (int)(alt / 10000f);
		angle000 = 360f * ((alt - alt_dump*10000f) / 10000f);
		alt_dump = (int)(alt / 1000f);
		angle00 = 360f * ((alt - alt_dump*1000f) / 1000f);

		if(isReverse) angle00 = -angle00;
		if(isReverse) angle000 = -angle000;
		if(isReverse) angle0000 = -angle0000;

		// Only the chosen axis takes the negated needle angle; the other two keep their start-up
		// angles. Any other RotateAxis string leaves the needles where they are.
		switch(RotateAxis){
			case "X":
			if(indicator0000) indicator0000.localEulerAngles = new Vector3(-angle0000, org0000.y, org0000.z);
			if(indicator000) indicator000.localEulerAngles = new Vector3(-angle000, org000.y, org000.z);
			if(indicator00) indicator00.localEulerAngles = new Vector3(-angle00, org00.y, org00.z);
			break;
			case "Y":
			if(indicator0000) indicator0000.localEulerAngles = new Vector3(org0000.x, -angle0000, org0000.z);
			if(indicator000) indicator000.localEulerAngles = new Vector3(org000.x, -angle000, org000.z);
			if(indicator00) indicator00.localEulerAngles = new Vector3(org00.x, -angle00, org00.z);
			break;
			case "Z":
			if(indicator0000) indicator0000.localEulerAngles = new Vector3(org0000.x, org0000.y, -angle0000);
			if(indicator000) indicator000.localEulerAngles = new Vector3(org000.x, org000.y, -angle000);
			if(indicator00) indicator00.localEulerAngles = new Vector3(org00.x, org00.y, -angle00);		
			break;
		}
		

	}
}
