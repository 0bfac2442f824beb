/*
 * Drives an attitude indicator every 0.1 seconds from this object's transform. A detached gyro is
 * turned to the aircraft's heading and held level. The signed angle between the aircraft's up and
 * that level up is stored as pitch. The gyro's rotation is then copied through a second object
 * onto the ball, with its x angle negated.
 */
using UnityEngine;

public class AHI : MonoBehaviour {

	public GameObject ball;
	public GameObject gyro;
	public GameObject gyro2;
	private Transform t_b;
	private Transform t_g;
	private Transform t_g2;
	private Transform t;
	private float dot;
	public float bank;
	public float pitch;
	
	void Start() {
		t_b = ball.transform;
		t_g = gyro.transform;
		t_g2 = gyro2.transform;
		t = transform;
		// Once unparented, the gyro no longer inherits the aircraft's roll and pitch, so assigning
		// its forward below leaves it level.
		t_g.parent = null;
		InvokeRepeating("SlowUpdate",0f, 0.1f);
	}
	
	void SlowUpdate(){
		t_g.forward = new Vector3(t.forward.x,0f, t.forward.z);
		pitch = ContAngle(t.up, t_g.up, t.right);
		t_g2.eulerAngles = t_g.eulerAngles;
		t_b.localEulerAngles = new Vector3(-t_g2.localEulerAngles.x, t_g2.localEulerAngles.y, t_g2.localEulerAngles.z);
	}
	
	private float ContAngle(Vector3 fwd, Vector3 targetDir, Vector3 upDir){
		// Vector3.Angle is unsigned (0 to 180). The sign comes from which way the cross product
		// points along upDir. Parallel vectors give 0 there and keep the positive angle.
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
