/*
 * Each physics step derives the flight state that the airfoils, controls and atmosphere read. That
 * state is bank and pitch in degrees, airspeed as rigidbody velocity plus wind with ridge and
 * thermal lift taken off the vertical, the forward and upward parts of that airspeed in the
 * aircraft's frame, and altitude above a tagged sea-level object and above terrain. Pause freezes
 * the body and saves its velocity, and resume restores both.
 */
using UnityEngine;

public class SimAircraft : MonoBehaviour
{
	public Rigidbody myRigid;
	public Transform transformCG;

	public Vector3 vWind = Vector3.zero;
	public float airfoils_cl_offset;
	public float airfoils_cd_offset;

	public string seaLevelTag = "SeaLevel";

	public Vector3 vFuseAirSpeed;
	public Vector3 vFuseAirspeedLocal;
	public Vector3 vFuseGndSpeed;

	public float fwdAirspeed;
	public float upAirspeed;
	public float fwdGndspeed;

	public float ridgeLiftSpeed;
	public float thermalLiftSpeed;

	public float altitude;
	public float altitudeAGL;
	public LayerMask terrainLayer;

	private Transform t;
	private Transform tSeaLevel;
	private RaycastHit hit;

	public float bankAngle;
	public float pitchAngle;

	public bool gearDown = true;
	private float gearDownDragFactor = 0.001f;

	private Vector3 savedMyVelocity;
	public float surfaceFactor;

	void Start()
	{
		t = transform;
	}

	void GamePause()
	{
		savedMyVelocity = myRigid.velocity;
		myRigid.constraints = RigidbodyConstraints.FreezeAll;
	}

	void GameResume()
	{
		myRigid.constraints = RigidbodyConstraints.None;
	  myRigid.velocity = savedMyVelocity;
	}

	void GameRestart()
	{
		savedMyVelocity = Vector3.zero;
	  myRigid.velocity = savedMyVelocity;
	}

	private void SetWind(Vector3 wind)
	{
		vWind = wind;
		// Wind fades toward the ground: 2 m above terrain gives 0.4, and 5 m or more keeps full
		// wind. SimAirfoil also reads this factor for ground effect.
		surfaceFactor = altitudeAGL / 5f;
		if (surfaceFactor > 1f)
			surfaceFactor = 1f;
		vWind = wind * surfaceFactor;
	}

	void FixedUpdate()
	{
		// Euler angles arrive in 0..360, so values over 180 are shifted into -180..180. Pitch is
		// negated so a raised nose reads positive.
		float roll = t.eulerAngles.z;
		if (roll > 180)
			roll -= 360;
		bankAngle = roll;

		float pitch = t.eulerAngles.x;
		if (pitch > 180)
  		pitch -= 360;
		pitchAngle = -pitch;

		if (gearDown) {
  		myRigid.drag = gearDownDragFactor;
		} else {
			myRigid.drag = 0;
		}

		vFuseGndSpeed = myRigid.velocity;
		vFuseAirSpeed = myRigid.velocity + vWind + new Vector3(0, -ridgeLiftSpeed, 0) + new Vector3(0, -thermalLiftSpeed, 0);
		vFuseAirspeedLocal = t.InverseTransformDirection(vFuseAirSpeed);
		// Backward or downward flow is clamped to 0.
		fwdAirspeed = Mathf.Max(vFuseAirspeedLocal.z, 0);
		fwdGndspeed = vFuseGndSpeed.magnitude;
		upAirspeed = Mathf.Max(vFuseAirspeedLocal.y, 0);


		myRigid.centerOfMass = transformCG.localPosition;

    // Until the tagged object is found, the step ends here and the altitudes keep their previous
    // values.
    if (!tSeaLevel) {
      tSeaLevel = GameObject.FindGameObjectWithTag(seaLevelTag).transform;
      return;
    }

		altitude = t.position.y - tSeaLevel.position.y;

		// If no terrain is hit within 50 km, the last altitudeAGL is kept.
		if (Physics.Raycast(t.position, -Vector3.up, out hit, 50000.0f, terrainLayer.value)) {
			altitudeAGL = hit.distance;
		}
	}
}
