/*
 * Fills a GPS-style text display every updatePeriod seconds. It shows the ground track from the
 * aircraft's horizontal velocity, plus the name, distance and bearing of the current turn point.
 * At start, slot 0 of turnPoints is overwritten with the object tagged wpHome. Bearing comes from
 * a child helper that is aimed at the turn point, flattened to yaw, and compared with this
 * object's forward.
 */
using UnityEngine;

public class GPSsimple : MonoBehaviour {

	private float trk;
	public float updatePeriod = 0.5f;
	public float distConvFact = 0.000539957f;
	public string distUnit = "nm";
	
	public Transform[] turnPoints;
	public int curTPIndex = 0;
	public TextMesh textTrack;
	public TextMesh textTP;
	public TextMesh textDist;
	public TextMesh textBrg;
	
	private float dist;
	private float brg;
	private Transform t;

	public SimAircraft aircraft;
	
	private Transform temp;

	void Start () {
		InvokeRepeating("SlowUpdate", 0, updatePeriod);
		t = transform;
	
		// The helper sits at zero local offset, so its position matches this object's, and LookAt
		// gives the direction from here to the turn point.
		temp = new GameObject().transform;
		temp.parent = t;
		temp.localPosition = Vector3.zero;
		temp.localEulerAngles = Vector3.zero;
	
		// turnPoints needs at least one slot here, and an object tagged wpHome must exist.
		turnPoints[0]= GameObject.FindGameObjectWithTag("wpHome").transform;
	}
	
	void SlowUpdate(){
		if(aircraft.myRigid == null) return ;
		
		//cal trk from the horizontal velocity only
		trk = Mathf.RoundToInt( ContAngle(Vector3.forward, new Vector3(aircraft.myRigid.velocity.x, 0, aircraft.myRigid.velocity.z), Vector3.up) );
		// Track is measured clockwise from +z. For example, velocity along −x gives ContAngle −90,
		// and adding 360 gives 270.
		if(trk<0) trk = trk + 360f;

    
		if(trk==-1)textTrack.text = "___";
		else textTrack.text = string.Format("{0:000}",trk);
		
		//cal TP dist and brg
		if(turnPoints.Length>0){
			textTP.text = turnPoints[curTPIndex].name;
		
			//dist
			dist = Vector3.Distance(aircraft.transform.position, turnPoints[curTPIndex].position );
		
			// Distance is in metres; multiplied by distConvFact and rounded to one decimal.
			textDist.text = string.Format("{0: 0.0} "+distUnit, System.Math.Round(dist * distConvFact, 1));
			//brg
		
			temp.LookAt(turnPoints[curTPIndex]);
			// Zeroing x drops the pitch toward the turn point, so the bearing is horizontal.
			temp.localEulerAngles = new Vector3(0,temp.localEulerAngles.y,temp.localEulerAngles.z);
			// ContAngle measures from the target direction to the nose; negating it gives the
			// target's angle from the nose, clockwise positive. For example, a target 30° right
			// reads 030, and one 30° left reads −30 + 360 = 330.
			brg = - Mathf.RoundToInt(ContAngle(temp.forward, t.forward, t.up));
			if(brg<0) brg = brg + 360f;
			textBrg.text = string.Format("{0:000}", brg);
		} else {
			textTP.text = "__________";
			textDist.text = "____";
			textBrg.text = "___";
		}	
		
	}
	
	private float ContAngle(Vector3 fwd, Vector3 targetDir, Vector3 upDir){
		float angle = Vector3.Angle(fwd, targetDir);
		if(AngleDir(fwd, targetDir, upDir) == -1.0f)return -angle;	
		return angle;
	}
	
	private float AngleDir(Vector3 fwd, Vector3 targetDir, Vector3 up){
		Vector3 perp = Vector3.Cross(fwd, targetDir);
		float dir = Vector3.Dot(perp, up);
		
		if (dir > 0.0f) {
			return 1.0f;
	    } else if (dir < 0.0f) {
			return -1.0f;
		} else {
			return 0.0f;
		}
	}

}
