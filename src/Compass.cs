/*
 * Turns a compass card to the aircraft's world yaw minus offset every updatePeriod seconds. Only
 * the chosen local axis changes; the other two keep their start-up angles.
 */
using UnityEngine;

public class Compass : MonoBehaviour {
	public Transform tAircraft;
	public Transform tIndicator;
	public string RotateAxis = "Y";
	public bool isReverse;
	
	public float heading;
	private Vector3 orgAngles;
	public float offset = 0f;
	public float updatePeriod = 0.1f;
	
	void Start () {
		// With no indicator assigned, the repeating update is never scheduled.
		if( tIndicator ) {
			InvokeRepeating("SlowUpdate", 0, updatePeriod);
		  orgAngles = tIndicator.localEulerAngles;
		}
	}
	
	void SlowUpdate(){
		if( tIndicator ) {
		  // eulerAngles.y lies in 0..360, so the result can be negative. For example, yaw 10 with
		  // offset 30 gives −20, which shows the same as 340.
		  heading = tAircraft.rotation.eulerAngles.y - offset;
		
		  if(isReverse) heading = -heading;
		
		  switch(RotateAxis){
			case "X":
			tIndicator.transform.localEulerAngles = new Vector3(heading, orgAngles.y, orgAngles.z);
			break;
			case "Y":
			tIndicator.transform.localEulerAngles = new Vector3(orgAngles.x, heading, orgAngles.z);
			break;
			case "Z":
			tIndicator.transform.localEulerAngles = new Vector3(orgAngles.x, orgAngles.y, heading);
			break;
		  }
		}
	}
}
