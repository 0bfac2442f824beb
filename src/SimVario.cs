/*
 * Simulates a variometer each physics step. Vertical speed comes from the change in altitude, plus
 * a total-energy term from the change in forward airspeed. The result is smoothed, clamped to
 * ±maxSpeed, and drives an audio tone and one or two needles. Climbs at or above varioMinLift beep
 * faster as they grow, sink below varioMinSink sounds a steady tone, and anything between is
 * silent. prevAlt and prevSpd carry values between steps, so Start seeds them.
 */
using UnityEngine;

public class SimVario : MonoBehaviour
{
  public float varioMaxVolume = 0.75f;
  public float varioMinLift;
  public float maxAngle = 120f;
  public float maxSpeed = 5.14444f;
  public string RotateAxis = "Y";
  public float varioPitchSense = 0.2f;
  public float varioPitchOffset = 1.3f;
  public float varioFreqSense = 0.05f;

  private float altitude;
  private float prevAlt;
  private float prevAlt2;
  private float prevSpd;
  public float varioValue;
  private Vector2 prevPos;
  public float glideRatio;
  
  public Rigidbody myRigid;
  public SimAircraft aircraft;
  public Transform indicator;
  public Transform indicator1;
  
  public float varioSmooth = 2f;
  public float varioTE_comp = 3f;//Total Energy Compensator
	public float varioMinSink = -1;
  public float minAngle;
  public bool isReverse;
  
  private float counter;
  private float max_counter;
  private float fwdAirspeed;


  void Start() {
    altitude = aircraft.altitude;
    prevAlt = altitude;
    prevSpd = aircraft.fwdAirspeed;
    audio.Play();
  }

  /// <summary>
  /// Divides the horizontal distance covered by the height lost since the previous call; a climb
  /// gives a negative ratio.
  /// </summary>
  void UpdateOneSecond() {
    float alt = aircraft.altitude;
    Vector2 currentPos = new Vector2(myRigid.transform.position.x, myRigid.transform.position.z);
    float dist = Vector2.Distance(currentPos, prevPos);
    float upAlt = prevAlt2 - alt;
    Debug.Log(upAlt);
    this.glideRatio = dist / upAlt;
    prevPos = currentPos;
    prevAlt2 = alt;
  }

  void FixedUpdate() {
    fwdAirspeed = aircraft.fwdAirspeed;
    altitude = aircraft.altitude;
    float speedL = (altitude - prevAlt) / Time.deltaTime;
    // In FixedUpdate, Time.deltaTime equals the fixed step. For example, with a 0.02 s step,
    // rising 0.02 m gives 1 m/s, and losing 0.01 m/s of airspeed gives −0.5 × 3 = −1.5, for a sum
    // of −0.5.
    float speedC = (fwdAirspeed - prevSpd) / Time.deltaTime * varioTE_comp;//Time.fixedDeltaTime==Time.deltaTime);
		float speed = speedL + speedC;

    // With a 0.02 s step and varioSmooth 2, each step closes 4% of the gap.
    varioValue = Mathf.Lerp(varioValue, speed, Time.deltaTime*varioSmooth);
		// Uses the smoothed value before clamping. Sink gives a positive ratio: for example, 20
		// m/s forward and −1 m/s gives 20.
		this.glideRatio = -fwdAirspeed / (varioValue);


    varioValue = Mathf.Min(maxSpeed, varioValue);
    varioValue = Mathf.Max(-maxSpeed, varioValue);
    audio.pitch = varioValue * varioPitchSense + varioPitchOffset;

    prevSpd = fwdAirspeed;
    prevAlt = altitude;

    if(varioValue >= varioMinLift) {
      // Beep length is counted in physics steps. For example, varioValue 2 with varioFreqSense
      // 0.05 gives max_counter 10, so the volume toggles on or off every 11 steps, and a stronger
      // climb toggles sooner.
      max_counter = 1f/(varioValue * varioFreqSense);
      counter++;
      if(counter > max_counter) {
        if(audio.volume != 0) {
          audio.volume = 0;
        } else {
          audio.volume = varioMaxVolume;
        }
        counter = 0;
      }
    } else if( varioValue<varioMinSink ){
		//垂直速率小於某個值< 0時低頻持續連續發聲
		audio.volume = varioMaxVolume;
	} else {
      audio.volume = 0f;
    }

    // minAngle offsets the needle by a fraction of full scale. For example, with maxAngle 120 and
    // varioValue half of maxSpeed, the angle is 60°, and minAngle 0.5 adds another 60°. The result
    // is then clamped to ±maxAngle.
    float angle = maxAngle * (varioValue/maxSpeed + minAngle);
    if(Mathf.Abs(angle)>maxAngle){
    	angle = Mathf.Sign(angle) * maxAngle;
    }
    	
    if(isReverse) angle = -angle;
    switch(RotateAxis){
      case "X":
      indicator.localEulerAngles = new Vector3(angle, 0f, 0f);
      break;
      case "Y":
      indicator.localEulerAngles = new Vector3(0f, angle, 0f);
      break;
      case "Z":
      indicator.localEulerAngles = new Vector3(0f, 0f, angle);
      break;
    }
    // The optional second needle copies the first needle's angle.
    if(indicator1){
      switch(RotateAxis){
        case "X":
        indicator1.localEulerAngles = new Vector3(angle, 0f, 0f);
        break;
        case "Y":
        indicator1.localEulerAngles = new Vector3(0f, angle, 0f);
        break;
        case "Z":
        indicator1.localEulerAngles = new Vector3(0f, 0f, angle);
        break;
      }
    }
  }
}
