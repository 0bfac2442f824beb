/*
 * Each frame turns the aircraft's forward airspeed into a table position and writes offsets
 * interpolated from cl_offsets and cd_offsets back onto the aircraft, where SimAirfoil adds them
 * to its lift and drag coefficients.
 */
using UnityEngine;

public class PolarCurveModifier : MonoBehaviour {

	public SimAircraft aircraft;

	private float airSpeed;
	
	public float[] cl_offsets;
	public float[] cd_offsets;

	void Update() {
		// The speed goes from m/s to km/h and then to tens of km/h per table slot: 25 m/s gives
		// 9.0, and 9.5 blends entries 9 and 10 equally.
		airSpeed = aircraft.fwdAirspeed * 3.6f / 10;
		aircraft.airfoils_cl_offset = getClOffset(airSpeed);
		aircraft.airfoils_cd_offset = getCdOffset(airSpeed);
	}

	/// <summary>
	/// Indices past the end give 0, negative ones read entry 0, and an empty table gives 0.
	/// </summary>
	private float lookUp(int index, float[] data) {
		if (index >= data.Length)
			return 0;
		if (index < 0)
			index = 0;
		if (data.Length == 0)
			return 0;
		return data[index];
	}

	private float getPoint(float speed, float[] data) {
		float point1 = Mathf.CeilToInt(speed) - 1;
		float point2 = Mathf.CeilToInt(speed);
		float value1 = lookUp((int)point1, data);
		float value2 = lookUp((int)point2, data);
		float m = value2 - value1;
		float b = value1 - m * point1;
		return m * speed + b;
	}

	private float getClOffset(float speed) {
		return getPoint(speed, cl_offsets);
	}

	private float getCdOffset(float speed) {
		return getPoint(speed, cd_offsets);
	}

}
