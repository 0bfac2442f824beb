/*
 * Each physics step applies lift and drag from one wing section to the aircraft's rigidbody at
 * this object's position. Angle of attack comes from the shared airspeed seen in this section's
 * frame, minus control and trim deflection, and is read from Cl and Cd tables pushed in through
 * setCl and setCd. Nothing is simulated until both tables arrive. Flap, spoiler, speed offsets and
 * a near-ground term adjust the coefficients before the forces are formed.
 */
using UnityEngine;

public class SimAirfoil : MonoBehaviour
{
	public SimAircraft aircraft;
	public SimAtmosphere atmosphere;
	public float flap_constant;
	public float spoiler_constant;
	public float alpha_trim;
	public float alpha_control;

	public float wingArea = 0.805f;

	public bool isEnableGroundEffect = true;

	public float alpha;
	public float lift;
	public float drag;

	private Vector3 liftVector;
	private Vector3 dragVector;

	private Transform t;
	private float fwdFuseAir;
	private float fwdWingAir, upWingAir;
	private Vector3 vFuseAir, vWingAir;
	private Rigidbody rigid;

	private float cl;
	private float cd;
	private float[] Cd;
	private float[] Cl;
	private float maxAlpha = 22f;

	void Start()
	{
		t = transform;
		rigid = aircraft.myRigid;
	}

	void FixedUpdate()
	{
		Debug.DrawRay(t.position, liftVector * 0.001f, Color.green);
		Debug.DrawRay(t.position, dragVector * 0.01f, Color.yellow);
	
		if (Cl != null && Cd != null)
			RunSim();
	}

	private void RunSim()
	{
		vFuseAir = aircraft.vFuseAirSpeed;
		vWingAir = t.InverseTransformDirection(vFuseAir);
		fwdWingAir = vWingAir.z;
		if (fwdWingAir < 0)
			fwdWingAir = 0;
		upWingAir = vWingAir.y;
		// Alpha is in degrees, so sinking relative to the air at 20 forward and -2 up gives about
		// 5.7 before control and trim are subtracted.
		alpha = -Mathf.Atan2(upWingAir, fwdWingAir) * Mathf.Rad2Deg - (alpha_control + alpha_trim);

		float surface = 0;

		// This term applies only below 5 m, where surfaceFactor is strictly between 0 and 1: 0.5
		// at 20 m/s adds 1 / 0.5 * 0.001 * 20 = 0.04 to cl.
		if (aircraft.surfaceFactor != 0f && aircraft.surfaceFactor != 1f && isEnableGroundEffect) {
			surface = 1f / aircraft.surfaceFactor * 0.001f * fwdWingAir;
		}

		cl = getCl(alpha) + flap_constant - spoiler_constant * 0.15f + aircraft.airfoils_cl_offset + surface;
		lift = 0.5f * cl * atmosphere.density * fwdWingAir * fwdWingAir * wingArea;

		// Lift uses only the forward component squared and acts perpendicular to both the airflow
		// and the wing's right axis, while drag uses the full airspeed.
		liftVector = Vector3.Cross(vFuseAir, t.right).normalized * lift;

		cd = getCd(alpha) + Mathf.Abs(flap_constant) + spoiler_constant * 1f + aircraft.airfoils_cd_offset;
		drag = 0.5f * cd * atmosphere.density * vFuseAir.sqrMagnitude * wingArea;
		dragVector = -vFuseAir.normalized * drag;
		rigid.AddForceAtPosition(liftVector + dragVector, t.position);
	}

	private float lookUp(int index, float[] data)
	{
	  // The offset of 23 puts alpha 0 at entry 23. With alpha clamped to ±22, the reads span
	  // entries 0 to 45.
	  return data[index + 23];
	}

	private float getPoint(float alpha, float[] data)
	{
		float point1 = Mathf.CeilToInt(alpha) - 1;
		float point2 = Mathf.CeilToInt(alpha);
		float value1 = lookUp((int)point1, data);
		float value2 = lookUp((int)point2, data);
		float m = value2 - value1;
		float b = value1 - m * point1;
		return m * alpha + b;
	}

	public void setCd(float[] cd)
	{
		Cd = cd;
	}

	public void setCl(float[] cl)
	{
		Cl = cl;
	}

	private float getCl(float alpha)
	{
		if (alpha > maxAlpha)
			alpha = maxAlpha;
		if (alpha < -maxAlpha)
			alpha = -maxAlpha;
		return getPoint(alpha, Cl);
	}

	private float getCd(float alpha)
	{
		if (alpha > maxAlpha)
			alpha = maxAlpha;
		if (alpha < -maxAlpha)
			alpha = -maxAlpha;
		return getPoint(alpha, Cd);
	}
}
