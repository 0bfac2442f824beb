/*
 * Gives a PolarCurveModifier this glider's two 20-entry offset tables when it starts. Lift offsets
 * stay zero, and every drag offset is negative.
 */
using UnityEngine;

public class PolarModifier_DG_808S : MonoBehaviour {

	public PolarCurveModifier polarModifier;
	
	float[] cl_offsets = new float[20];
	float[] cd_offsets = new float[] {-0.0040f,-0.0040f,-0.0040f,-0.0040f,-0.0040f,-0.0040f,-0.0040f,-0.0040f,-0.0040f,-0.0040f,  -0.01255f, -0.0131f, -0.0131f, -0.0131f, -0.0131f, -0.015999999f, -0.0167f, -0.0175f, -0.0175f, -0.0175f};
	// Use this for initialization
	void Start () {
		// Reference assignment, so the modifier shares these arrays and does not get copies.
		polarModifier.cl_offsets = this.cl_offsets;
		polarModifier.cd_offsets = this.cd_offsets;
	}

}
