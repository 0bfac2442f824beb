/*
 * Every five seconds SlowUpdate sets a target wind from the chosen compass direction. Each physics
 * step eases the current wind toward that target and broadcasts it to the object tagged Player as
 * SetWind.
 */
using UnityEngine;

public class SimWind : MonoBehaviour {

	public enum WindDirection { N, S, E, W, NE, NW, SE, SW, Calm };
	
	public Vector3 vWind;
	public Vector3 v;
	public WindDirection windDir;
	public GameObject player;
	
	public float vWindMax = 10f;
	public float vWindMin = 1f;

	private float xDir;
	private float zDir;

	// Use this for initialization
	void Start () {
		InvokeRepeating ("SlowUpdate", 0.0f, 5.0f);
	}
	
	void SlowUpdate(){
		switch (windDir){
		case WindDirection.N:
			xDir = 0f;
			zDir = 1f;
			break;
		case WindDirection.S:
			xDir = 0f;
			zDir = -1f;
			break;
		case WindDirection.E:
			xDir = 1f;
			zDir = 0f;
			break;
		case WindDirection.W:
			xDir = -1f;
			zDir = 0f;
			break;
		case WindDirection.NE:
			xDir = 1f;
			zDir = 1f;
			break;
		case WindDirection.NW:
			xDir = -1f;
			zDir = 1f;
			break;
		case WindDirection.SE:
			xDir = 1f;
			zDir = -1f;
			break;
		case WindDirection.SW:
			xDir = -1f;
			zDir = -1f;
			break;
		case WindDirection.Calm:
			xDir = 0f;
			zDir = 0f;
			break;

		}
		// Each axis draws its own speed, so NE may give 3 east and 8 north, while Calm, or the
		// zero axis of a cardinal direction, gives 0.
		v = new Vector3(Random.Range(vWindMin, vWindMax) * xDir, 0f, Random.Range(vWindMin, vWindMax) * zDir);
	}
	
	void FixedUpdate(){
		// Inside FixedUpdate deltaTime is the fixed step, so at 0.02 s the wind closes 0.2% of the
		// gap each step.
		vWind = Vector3.Lerp(vWind, v, Time.deltaTime*0.1f);
		if(player == null) {
			// The search by tag repeats until a player exists, and that step sends nothing.
			player = GameObject.FindGameObjectWithTag("Player");
		} else {
			player.BroadcastMessage("SetWind", vWind, SendMessageOptions.DontRequireReceiver);
		}
	}
	
}
