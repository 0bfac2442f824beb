/*
 * Handles main-menu taps: most of them load a scene, open an external page or move the menu
 * camera. Free flight and the two online modes write their mode flags to PlayerPrefs. Free flight
 * goes on to the locations scene after a one-second delay, while the online modes first open an
 * immediate-mode name window. Connect saves the name and takes the same path to the locations
 * scene; Abort closes the window and returns the camera to position 1.
 */
using UnityEngine;
using System.Collections;

public class menuManager : MonoBehaviour {

	public string m_player_name = "Guest";

	public Font lowResFont;
	public Font hiResFont;

	private bool showWindowPlayerName;
	public CameraMover camMover;
	public GameObject tapQuit;

	void Start() {
		
		// With no saved name, the "Guest" default stays.
		if (PlayerPrefs.HasKey (Utils.keyPlayerName)) {
			m_player_name = PlayerPrefs.GetString (Utils.keyPlayerName);
		}
	}
	
	void TouchTap(string source) {
		
		switch (source) {
			
			//Option
		case "tapSettings":
			Application.LoadLevel("settings");
			break;

		case "tapQuit":
			Application.Quit();
			break;

		case "tapSupport":
			Application.OpenURL("http://flightsim.example/customer-support/");
			break;

			//Facebook
		case "tapFacebook":
			Utils.OpenFacebook();
			break;
			
			//Rate
		case "tapRateMe":
			Utils.OpenAppStorePage();
			break;
			
			//Readme
		case "tapReadme":
			camMover.SetCurrentPos(2);
			break;
			
		case "tapFreeflight":
			// In demo mode the location and the aircraft prefab are preset before location
			// selection.
			if(PlayerPrefs.GetInt(Utils.keyDemoMode) == 1){
				PlayerPrefs.SetString(Utils.keyLocationName, "Terrain_Zeltweg_Austria");
				PlayerPrefs.SetString(Utils.keyPlayerPrefabPathOffline, "Prefabs/Aircrafts/glider_ASK21_player");
			}
			camMover.SetCurrentPos(3);
			PlayerPrefs.SetInt(Utils.keyRequestInstructor, 0);
			PlayerPrefs.SetInt(Utils.keyPlayOnline, 0);
			PlayerPrefs.SetInt(Utils.keyCompetitionMode, 0);
			// Reaches LoadLocationSelect below, which waits one second and then loads the
			// locations scene.
			BroadcastMessage("LoadLocationSelect");

			break;

		case "tapFlyOnline":
			camMover.SetCurrentPos(4);
			showWindowPlayerName = true;
			// Fly and Race differ only in the competition flag, which LocationsSelectManager reads
			// when it queries stats.
			PlayerPrefs.SetInt(Utils.keyPlayOnline, 1);
			PlayerPrefs.SetInt(Utils.keyCompetitionMode, 0);
			break;

		case "tapRaceOnline":
			camMover.SetCurrentPos(4);
			showWindowPlayerName = true;
			PlayerPrefs.SetInt(Utils.keyPlayOnline, 1);
			PlayerPrefs.SetInt(Utils.keyCompetitionMode, 1);
			break;
			
		}
	}

	IEnumerator LoadLocationSelect()
	{
		yield return new WaitForSeconds(1f);
		Application.LoadLevel("locations");
	}

	IEnumerator LoadMainScene()
	{
		yield return new WaitForSeconds(1f);
		Application.LoadLevel("main");
	}

	void OnGUI()
	{
		if (showWindowPlayerName) 
		{
			// Screens 640 pixels wide or less get the half-size window and the low-resolution
			// font.
			if(Screen.width <= 640)
			{
				DRAW_windowPlayerName_LOWRES();
			}
			else{
				DRAW_windowPlayerName_HIRES();
			}	
		}
	}

	void DRAW_windowPlayerName_HIRES()
	{
		GUI.skin.font = hiResFont;

		// A 300x300 window centred on the screen.
		Rect position = new Rect(Screen.width/2-150, Screen.height/2-150, 300, 300);
		position = GUI.Window(0, position, DRAW_windowPlayerName_HIRES_INSIDE, "Enter Your Name");
	}

	void DRAW_windowPlayerName_HIRES_INSIDE(int windowID)
	{
		// The name field accepts at most 8 characters.
		m_player_name = GUI.TextField(new Rect(75, 100, 150, 50), m_player_name, 8);

		if (GUI.Button(new Rect(160, 220, 120, 60), "Connect"))
		{
			ButtonConnectOnclick();
		}
		
		if (GUI.Button(new Rect(20, 220, 120, 60), "Abort"))
		{
			ButtonAbortOnclick();
		}
	}

	void DRAW_windowPlayerName_LOWRES()
	{
		GUI.skin.font = lowResFont;

		Rect position = new Rect(Screen.width/2-75, Screen.height/2-75, 150, 150);
		position = GUI.Window(0, position, DRAW_windowPlayerName_LOWRES_INSIDE, "Enter Your Name");
	}
	
	void DRAW_windowPlayerName_LOWRES_INSIDE(int windowID)
	{
		m_player_name = GUI.TextField(new Rect(37, 50, 75, 25), m_player_name, 8);
		
		if (GUI.Button(new Rect(80, 110, 60, 30), "Connect"))
		{
			ButtonConnectOnclick();
		}
		
		if (GUI.Button(new Rect(10, 110, 60, 30), "Abort"))
		{
			ButtonAbortOnclick();
		}
	}

	void ButtonConnectOnclick()
	{
		showWindowPlayerName = false;
		PlayerPrefs.SetString (Utils.keyPlayerName, m_player_name);

		camMover.SetCurrentPos(3);
		PlayerPrefs.SetInt(Utils.keyRequestInstructor, 0);
		// The competition flag stays as the tap that opened the window set it.
		PlayerPrefs.SetInt(Utils.keyPlayOnline, 1);
		BroadcastMessage("LoadLocationSelect");
	}

	void ButtonAbortOnclick()
	{
		showWindowPlayerName = false;
		camMover.SetCurrentPos(1);
	}
}
