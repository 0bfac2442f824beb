using UnityEngine;

public class SimVisualEffect : MonoBehaviour {
	
	public GameObject cameraManager;
	
	private float grndspeed;
	public SimAircraft aircraft;
	
	// Use this for initialization
	void Start () {
	    // Stays null if no object carries the "CamManager" tag.
	    cameraManager = GameObject.FindGameObjectWithTag("CamManager");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
}
