/*
 * Offline counterpart to GameManagerNET: InitEnvironments broadcasts GenerateThermals and
 * GenerateWinds with false to child components, and Spawn instantiates the player at the spot's
 * position and rotation, in test mode from the inspector prefab, otherwise from a Resources path
 * saved in PlayerPrefs.
 */
using UnityEngine;

public class GameManagerLOCAL : MonoBehaviour {
	public GameObject playerPrefab;	
	public bool isTestMode=false;
	
	
	public void InitEnvironments(){
		BroadcastMessage("GenerateThermals", false);
		BroadcastMessage("GenerateWinds", false);	
	}
	
	public GameObject Spawn(Transform spawnSpot){		
		if(isTestMode){
			Debug.LogWarning("Skip selected aircraft, load direct prefab.");
			return (GameObject) Instantiate(playerPrefab, spawnSpot.position, spawnSpot.rotation);
		}else{
			string playerPrefabPath= PlayerPrefs.GetString(Utils.keyPlayerPrefabPathOffline);
			Debug.Log("Load player: "+playerPrefabPath);
			return (GameObject) Instantiate(Resources.Load(playerPrefabPath), spawnSpot.position, spawnSpot.rotation);
		}
	}
}
