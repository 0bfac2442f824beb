/*
 * Spawns weatherFactor × 10 thermals as children of this object when it receives GenerateThermals,
 * each with a random altitude and position, then sets each thermal's updraft speed and hides it.
 * Online, each thermal is a Photon scene object that carries its scale and speed as instantiation
 * data for remote clients; offline, it is created with a plain Instantiate. A "thermal" tap shows
 * all thermals for thermalDisplayInSecond seconds and then hides them again.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Load Thermal prefabs at random locations inside the area around this manager
/// 
/// local and network support (multi player mode, as master client)
/// </summary>
public class ThermalManagerNET : MonoBehaviour {
	int thermalCount;
	public GameObject thermalPrefab;
	float maxUpdraftSpeed = 7f;
	float minUpdraftSpeed = -4f;
	float minAltitude = 500f;
	float maxAltitude = 3000f;
	float minHeight = 6000f;
	float maxHeight = 6000;
	float minDiameter = 2500;
	float maxDiameter = 2500;
	public float areaDiameter = 20000;
	public int weatherFactor = 4;
	public float thermalDisplayInSecond = 10;
	
	public void GenerateThermals(bool isOnline){
		// With the default weatherFactor of 4 this creates 40 thermals.
		thermalCount = 10 * weatherFactor;
		
		 // Both bounds are 5, so every thermal gets a speed of 5 and the initializers 7 and -4 are
		 // overwritten; height and diameter also have equal bounds, fixed at 6000 and 2500.
		 maxUpdraftSpeed = 5f;
		 minUpdraftSpeed = 5f;
		for(int i=0; i<thermalCount; i++){
			float thermalUpdraftSpeed = Random.Range(minUpdraftSpeed, maxUpdraftSpeed);
			float thermalAltitude = Random.Range(minAltitude, maxAltitude);
			float thermalHeight = Random.Range(minHeight, maxHeight);
			float thermalDiameter = Random.Range(minDiameter, maxDiameter);
			
			// X and Z each add two offsets in ±areaDiameter, so positions span ±2×areaDiameter
			// (±40000 by default) around the world origin, with values near the centre more
			// likely.
			Vector3 thermalPos = new Vector3(Random.Range(-areaDiameter,areaDiameter)+Random.Range(-areaDiameter,areaDiameter), thermalAltitude, Random.Range(-areaDiameter,areaDiameter)+Random.Range(-areaDiameter,areaDiameter));
			Vector3 thermalScale = new Vector3(thermalDiameter, thermalHeight, thermalDiameter);
			
			GameObject objectTmp;
			if(isOnline && PhotonNetwork.connected){
				object[] data = new object[3];
				data[0] = thermalScale;
				data[1] = thermalUpdraftSpeed;
				
				objectTmp = PhotonNetwork.InstantiateSceneObject(thermalPrefab.name, thermalPos, gameObject.transform.rotation, 0, data);
				
			}else{
				objectTmp = (GameObject)Instantiate(thermalPrefab,thermalPos, gameObject.transform.rotation);
			}
			
			// Parenting here lets the broadcasts in TouchTap reach every thermal, and the scale is
			// applied locally on the spawning client too.
			objectTmp.transform.parent = transform;
			objectTmp.transform.localScale = thermalScale;
			objectTmp.BroadcastMessage("SetUpDraftSpeed", thermalUpdraftSpeed);
			objectTmp.BroadcastMessage("SetVisual",false);
		}
	}	
	
	IEnumerator TouchTap (string source){
		if(source == "thermal"){
			BroadcastMessage("SetVisual",true);
			yield return new WaitForSeconds(thermalDisplayInSecond);
			BroadcastMessage("SetVisual",false);
		}
	}
}
