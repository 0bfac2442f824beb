/*
 * Flies the glider as a robot through its autopilot. Start turns this on only when a one-time
 * preference flag is set: it configures the autopilot with a random cruise speed, broadcasts a
 * launch, and runs SlowUpdate every 3 s. SlowUpdate picks behaviour by altitude band: above 700 it
 * dives and heads home, between 5 and 300 it cruises and looks for the nearest thermal, and below
 * 5 it restarts the flight once. Update aims the heading-hold transform at the launcher before the
 * hook is released, then at home or the target thermal.
 */
using System;
using UnityEngine;


public class RobotGliderPlayer : MonoBehaviour {
	public SimAircraft aircraft;
	public SimAutoPilot autoPilot;
	public Compass compass;
	public bool isHookReleased = false;
	
	public Collider[] cacheThermalColliders;
	public float thermalRadarRadius;
	public LayerMask thermalLayerMask;  
	public bool isGoHome = false;
	
	Transform t;
	Transform wpHome;
	
	public Transform targetThermal;
	GameObject flightEnvironment;
	public Transform launcher;
	
	const float maxAGL = 700.0f;
	const float minAGL = 300.0f;
	const float resetAGL = 5.0f;
	
	const float diveSpeed = 50.0f;
	const float cruiseSpd = 25.0f;
	const float gliderBestLD = 20.0f;
	
	public bool isReset = true;
	
	
	// Use this for initialization
	public bool isActive = true;
	void Start () {
		t = this.transform;
		wpHome = GameObject.FindGameObjectWithTag("wpHome").transform;
		
		// The flag is deleted once read, so the next load runs in robot mode only if it is set
		// again.
		if ( PlayerPrefs.HasKey(Utils.keyEnableRobotMode) && PlayerPrefs.GetInt(Utils.keyEnableRobotMode) == 1 ) {
		PlayerPrefs.DeleteKey(Utils.keyEnableRobotMode);
		isActive = true;
		autoPilot.autoGear = true;
		autoPilot.activate = true;
		autoPilot.cruiseSpeed = UnityEngine.Random.Range(25.0f, 35.0f);
		autoPilot.heading_hold = -1.0f;
		
		flightEnvironment = GameObject.FindGameObjectWithTag("FlightEnvironment");
		flightEnvironment.BroadcastMessage("RobotLaunchPlayer");
		
		InvokeRepeating("SlowUpdate", 0.0f, 3.0f);
		} else { autoPilot.activate = false; }
	}
	
	void SlowUpdate () {
		if ( !isActive ) { return; }
		
		if ( aircraft.altitudeAGL > maxAGL ) {
			//Get away from high altitude, flee for lower grounds...
			targetThermal = null;
			autoPilot.cruiseSpeed = diveSpeed;
			isGoHome = true;
			
		} else if ( aircraft.altitudeAGL > resetAGL && aircraft.altitudeAGL < minAGL ) {
			//if in between....., and the distance from home no more than (glide ratio * altitude).....
			autoPilot.cruiseSpeed = cruiseSpd;
			isGoHome = false;
			isReset = false;
			
			// A new scan runs only when there is no target or the target is home, so a chosen
			// thermal is kept.
			if ( targetThermal == wpHome || targetThermal == null ) {
				//Scan the area
				thermalRadarRadius = aircraft.altitudeAGL * gliderBestLD;
				cacheThermalColliders = Physics.OverlapSphere(t.position, thermalRadarRadius, thermalLayerMask.value);
				
				//Locate the closest....
				float shortest_distance = thermalRadarRadius;
				Transform closest = null;
				foreach ( Collider thermal in cacheThermalColliders ) {
					float distance = Vector3.Distance(thermal.transform.position, t.position);
					if ( distance < shortest_distance ) {
						shortest_distance = distance;
						closest = thermal.transform;
					}
				}
				targetThermal = closest;
			}
		} else if ( aircraft.altitudeAGL < resetAGL && !isReset ) {
			autoPilot.cruiseSpeed = cruiseSpd;
			isGoHome = false;
			// isReset blocks repeated restarts until the glider climbs back into the cruise band,
			// which clears it.
			isReset = true;
			isHookReleased = false;
			// flightEnvironment is only looked up in Start's robot branch.
			if ( flightEnvironment ) { 
				flightEnvironment.BroadcastMessage("RobotRestartPlayer"); 
			}
		}
	}
	
	
	
	// Update is called once per frame
	void Update () {
		if ( !isActive ) { return; }
		
		if ( isHookReleased ) {
			if ( isGoHome ) { autoPilot.tHeading_hold.LookAt(wpHome); 
			} else if ( targetThermal ) {autoPilot.tHeading_hold.LookAt(targetThermal); }
		} else if ( launcher == null ) {
			// Searches each frame until a launcher whose SimWinchLaunch has a glider attached is
			// found. If several qualify, the last one found wins.
			GameObject[] launchers = GameObject.FindGameObjectsWithTag("Launcher");
			
			foreach ( GameObject lchr in launchers ) {
				SimWinchLaunch lr = lchr.GetComponent<SimWinchLaunch>();
				if ( lr && lr.glider ) {
					launcher = lr.transform;
				}
			}
		} else { 
			autoPilot.tHeading_hold.LookAt(launcher);
		}
	}
	
	/// <summary>
	/// Once this message arrives, Update stops aiming at the launcher.
	/// </summary>
	void hookReleased () {
		isHookReleased = true;
		UnityEngine.Debug.Log("Hook released, start look for thermals");
	}
}
