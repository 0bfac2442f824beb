/*
 * Shows how many players are online for a given Photon game version. QueryStats resets the label,
 * stores the version as networkName and drops any current connection; DelayConnect then reconnects
 * with that name after three seconds. While connected, SlowUpdate sums player counts across the
 * room list once a second. The connection is closed when the object is destroyed.
 */
using UnityEngine;
using System.Collections;

public class NetworkStats : MonoBehaviour {

	public TextMesh textDisplay;
	private string defaultText;
	public string singularPostFix = " pilot online";
	public string pluralPostFix = " pilots online";

	public string networkName = "v1.4_Terrain_Zeltweg_Autria";

	void Awake() {
		defaultText = textDisplay.text;
	}

	// Use this for initialization
	void Start () {
		InvokeRepeating("SlowUpdate", 1, 1);
	}

	public void QueryStats(string gameVersion) 
	{
		textDisplay.text = defaultText;
		networkName = gameVersion;
		
		if (PhotonNetwork.connected) {
			PhotonNetwork.Disconnect ();	
		}
		
		BroadcastMessage ("DelayConnect", 3f);
	}

	IEnumerator DelayConnect(float delayTime){
		yield return new WaitForSeconds (delayTime);
		PhotonNetwork.ConnectUsingSettings (networkName);
	}

	void OnDestroy()
	{
		if (PhotonNetwork.connected) {
			PhotonNetwork.Disconnect ();
		}
	}
	
	void SlowUpdate(){
	
		if (PhotonNetwork.connected) {

			int playerCount = 0;

			RoomInfo[] roomArray = PhotonNetwork.GetRoomList();
			for(int i = 0; i<roomArray.Length; i++){
				playerCount += roomArray[i].playerCount;
			}

			string targetText = string.Empty;

			// Counts of 0 and 1 both use the singular text, e.g. "0 pilot online".
			if(playerCount <= 1){
				targetText = playerCount.ToString() + singularPostFix;
			}
			else{
				targetText = playerCount.ToString() + pluralPostFix;
			}

			textDisplay.text = targetText;
		}
	}

	public void disable(){
		textDisplay.gameObject.SetActive (false);
	}	

}
