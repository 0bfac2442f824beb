/*
 * Runs once in Start, activating the gauges for the unit system in GlobalGeneric.instrumentType
 * and deactivating the other set. Any value other than Imperial counts as Metric, and changing the
 * setting later has no effect until this object starts again.
 */
using UnityEngine;

/* Use this script to activate instruments based on Metric or Imperial */
public class InstrumentManager : MonoBehaviour {
	
	public GameObject[] MetricInstruments;
	public GameObject[] ImperialInstruments;
	
	void Start () {
		if(GlobalGeneric.instrumentType == GlobalGeneric.InstrumentType.Imperial)
		{
			foreach(GameObject obj in ImperialInstruments){
				obj.SetActive(true);
			}
			
			foreach(GameObject obj in MetricInstruments){
				obj.SetActive(false);
			}
		}else{
			foreach(GameObject obj in ImperialInstruments){
				obj.SetActive(false);
			}
			
			foreach(GameObject obj in MetricInstruments){
				obj.SetActive(true);
			}
		}
	}
}
