/*
 * Shows this object only in the matching edition: Start hides it, and one second later SlowStart
 * re-enables it only if GlobalGeneric's distribution and mode equal this component's values.
 */
using UnityEngine;

public class GameObjectVersionManager : MonoBehaviour {
	
	public GameModeManager.Distribution gameDistribution;
	public GameModeManager.GameMode gameMode;
	
	void Start () {
		Invoke("SlowStart", 1f);
		gameObject.SetActive(false);
	}
	
	void SlowStart () {
		if(GlobalGeneric.gameDistribution == this.gameDistribution && GlobalGeneric.gameMode == this.gameMode){
			gameObject.SetActive(true);
		}else{
			gameObject.SetActive(false);
		}
	}
}
