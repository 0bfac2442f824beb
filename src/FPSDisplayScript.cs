using UnityEngine;

public class FPSDisplayScript : MonoBehaviour {
	private float timeA;
	public int fps = 0;
	public int lastFPS;
	public GUIStyle textStyle;
	
	// Use this for initialization
	void Start () {
		timeA = Time.time;
		// Kept across scene loads, so it counts on the game clock, which a new level does not reset.
		DontDestroyOnLoad(this);
	}
	
	// Update is called once per frame
	void Update () {
		if (Time.time - timeA <= 1)
		{
			fps++;
		}else
		{
			// Counts frames over roughly one second. The +1 includes the frame that closes the
			// window.
			lastFPS = fps + 1;
			timeA = Time.time;
			fps = 0;
		}
		
	}
	
	void OnGUI () {
		
		GUI.Label( new Rect( 450, 5, 30, 30 ), "" + lastFPS, textStyle );
	}
}
