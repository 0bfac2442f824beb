/*
 * Bends a wing joint in proportion to the airfoil's lift, smoothing the angle and writing it to
 * one chosen local axis.
 */
using UnityEngine;


public class SimWingFlex : MonoBehaviour {

	public SimAirfoil airfoil;
	public Transform wingJoint;
	public bool reverse;
	public float bendFactor = 1.0f;
	private float bendFactorMore = 0.004f;

	public string rotateAxis = "Z";

	private float angle;
	
	void Start(){
		if (wingJoint){	
			wingJoint.localEulerAngles = Vector3.zero;
		}
	}
	
	void FixedUpdate () {
		
		if (wingJoint){	
			
			// With a lift of 1000 and bendFactor 1, the target is 4 degrees.
			float targetAngle = airfoil.lift * bendFactor * bendFactorMore;
			if (reverse){
				targetAngle = -targetAngle;	
			}
			angle = Mathf.Lerp(angle, targetAngle, Time.deltaTime*10.0f);

			// The other two Euler components keep their current values; any rotateAxis other than
			// "X", "Y" or "Z" leaves the joint unchanged.
			switch(rotateAxis) {
				case "X":
					wingJoint.localEulerAngles = new Vector3(angle,wingJoint.localEulerAngles.y,wingJoint.localEulerAngles.z);break;
				case "Y":
					wingJoint.localEulerAngles = new Vector3(wingJoint.localEulerAngles.x,angle,wingJoint.localEulerAngles.z);break;
				case "Z":
					wingJoint.localEulerAngles = new Vector3(wingJoint.localEulerAngles.x,wingJoint.localEulerAngles.y,angle);break;
			}
		}
	}
}
