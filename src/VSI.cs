/*
 * Every 0.05 seconds, converts the aircraft's vertical ground speed to feet per minute and turns
 * the needle about its local x axis in proportion, clamped to ±maxAngle.
 */
using UnityEngine;

public class VSI : MonoBehaviour {
	
	public float maxAngle = 180f;
	public float maxSpeed_fpm = 6000f;
	public float minAngle;
	public bool isReverse;
	
	public Transform indicator;
	public SimAircraft aircraft;
	
	private float vs;

	void Start() {
    InvokeRepeating("SlowUpdate", 0, 0.05f);
  }

	void SlowUpdate() {
		// Metres per second to feet per minute.
		vs = aircraft.vFuseGndSpeed.y * 196.85f;
		// For example, 5 m/s gives 984.25 fpm; 984.25 / 6000 × 180 is about 29.5° when minAngle is
		// 0.
		float angle = maxAngle * (vs / maxSpeed_fpm + minAngle);
		if(Mathf.Abs(angle)>maxAngle){
			angle = Mathf.Sign(angle) * maxAngle;
		}
    
    if(isReverse) angle = -angle;
    
    indicator.localEulerAngles = new Vector3(angle, 0f, 0f);
	}
}
