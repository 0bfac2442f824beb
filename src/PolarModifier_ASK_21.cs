/*
 * On Start, hands a PolarCurveModifier two 20-entry offset tables for this glider. The lift
 * offsets are all zero, and the drag offsets are negative throughout.
 */
using UnityEngine;

public class PolarModifier_ASK_21 : MonoBehaviour {
	
	public PolarCurveModifier polarModifier;

	
	float[] cl_offsets = new float[20];
	float[] cd_offsets = new float[] {-0.0040f,-0.0040f,-0.0040f,-0.0040f,-0.0040f,-0.0040f,-0.0040f,-0.0040f,-0.0040f,-0.0040f,   -0.00855f, -0.00910f, -0.0091f, -0.00910f, -0.00910f, -0.0120f, -0.012700001f, -0.0135f, -0.0135f, -0.0135f};
	// Use this for initialization
	void Start () {
		// Array references are assigned, so the modifier works on these same arrays rather than
		// copies of them.
		polarModifier.cl_offsets = this.cl_offsets;
		polarModifier.cd_offsets = this.cd_offsets;
	}

}
