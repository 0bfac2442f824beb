/*
 * Drives the location picker. Next and Back step position through locationNames, move the camera
 * to that index, toggle the arrow buttons and refresh the online pilot count. In Free game mode,
 * positions above 1 swap the Select button for the full-version button. Select drops any Photon
 * connection, moves the camera to position 0, waits three seconds, stores the chosen name in
 * PlayerPrefs and loads the aircrafts scene. Main Menu sets the skip-splash flag and loads the
 * intro scene.
 */
using UnityEngine;
using System.Collections;

public class LocationsSelectManager : MonoBehaviour {

	public GameObject panel;
	public GameObject controls;
	public CameraMover camMover;
	
	public TouchReceiver btnBack;
	public TouchReceiver btnNext;
	public TouchReceiver btnSelect;

	public GameObject btnFullVersion;
	public string[] locationNames;
	public NetworkStats netStats;

	public int position;
	public int positionMax;

	void Start()
	{
		btnNext.gameObject.SetActive(true);
		btnBack.gameObject.SetActive(false);

		UpdateNetworkStat ();

		positionMax = locationNames.Length - 1;

		ShowHideButtons ();
	}

	void UpdateNetworkStat()
	{
		// In competition mode the query string gains a "_race" suffix, e.g. version_Name_race, so
		// racing and free flight query different names.
		if (PlayerPrefs.HasKey (Utils.keyPlayOnline) && PlayerPrefs.GetInt (Utils.keyPlayOnline) == 1) {
			if(PlayerPrefs.GetInt(Utils.keyCompetitionMode) == 1) {
				netStats.QueryStats (Utils.gameVersion + "_" + locationNames [position] + "_race" );
			}
			else{
				netStats.QueryStats (Utils.gameVersion + "_" + locationNames [position] );
			}
		} else {
			netStats.disable ();
		}
	}
	
	IEnumerator TouchTap(string source) {
		GetComponent<AudioSource>().Play();

		
		switch (source) 
		{			
		case "btnNext":
			position++;
			// ShowHideButtons runs before the clamp below, so it sees the position before
			// clamping.
			ShowHideButtons();
		
			if(position >= positionMax){
				position = positionMax;
				btnNext.gameObject.SetActive(false);
			}

			UpdateNetworkStat();
			btnBack.gameObject.SetActive(true);
	
			camMover.SetCurrentPos(position);
			break;
			
		case "btnBack":
			position--;
			ShowHideButtons();
			
			// Back stops at 1, while Select moves the camera to position 0.
			if(position <= 1){
				position = 1;
				btnBack.gameObject.SetActive(false);
			}

			UpdateNetworkStat();
			btnNext.gameObject.SetActive(true);
		
			camMover.SetCurrentPos(position);
			break;
		
		case "btnSelect":
			if(PhotonNetwork.connected){
				PhotonNetwork.Disconnect();
			}
			
			controls.SetActive(false);
			camMover.SetCurrentPos(0);
			
			yield return new WaitForSeconds(3f);
			PlayerPrefs.SetString(Utils.keyLocationName, locationNames[position]);
			Application.LoadLevel("aircrafts");
			
			break;
			
			
		case "btnMainMenu":
			Destroy(panel);
			PlayerPrefs.SetInt(Utils.keySkipSplash, 1);
			Resources.UnloadUnusedAssets();
			Application.LoadLevel("intro");
			break;
		}
	}

	void ShowHideButtons(){
		if (GlobalGeneric.gameMode == GameModeManager.GameMode.Free) {

			if(position > 1){
				btnSelect.gameObject.SetActive(false);
				btnFullVersion.SetActive(true);
				
			}
			else{
				btnSelect.gameObject.SetActive(true);
				btnFullVersion.SetActive(false);		
			}		
		}
		else {
			btnSelect.gameObject.SetActive(true);
			btnFullVersion.SetActive(false);
		}
	}
}
