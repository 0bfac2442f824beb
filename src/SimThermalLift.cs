/*
 * Eases aircraft.thermalLiftSpeed toward 5 while inside a collider on the thermal layer, and
 * toward 0 after leaving it or below 50 altitude.
 */
using UnityEngine;

public class SimThermalLift : MonoBehaviour {

	public SimAircraft aircraft;
	private float lift;
	public int thermalLayerID = 12;

	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerStay(Collider other){

		if (other.gameObject.layer == thermalLayerID){
			lift = 5f;
		}
		
	}


	void OnTriggerExit(Collider other){
		
		if (other.gameObject.layer == thermalLayerID){
		    lift = 0f;
		}
	}

	void FixedUpdate(){
		if(aircraft.altitudeAGL > 50f){
			// Each step closes the fixed-step fraction of the gap, which is 2% at 0.02 s.
			aircraft.thermalLiftSpeed = Mathf.Lerp(aircraft.thermalLiftSpeed, lift, Time.fixedDeltaTime);
		}else{
			aircraft.thermalLiftSpeed = Mathf.Lerp(aircraft.thermalLiftSpeed, 0f, Time.fixedDeltaTime);			
		}
	}

}
