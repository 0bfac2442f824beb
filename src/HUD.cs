/*
 * Fills head-up display texts and turns a wind arrow every 0.1 seconds. Wind, speeds, altitudes
 * and heading come from the aircraft model, the flap angle from the control model, and the vario
 * rate and glide ratio from the variometer. Start looks up every text mesh and the arrow by tag
 * once, so each tag must exist when Start runs. Values stay in metres and metres per second until
 * the conversion factors turn them into the shown units.
 */
using UnityEngine;

public class HUD : MonoBehaviour {

  public SimAircraft simAircraft;
  public SimAircraftControl simControl;
  public SimVario simVario;

  //display text
  private TextMesh displayWind;
  private TextMesh displayFlapsAngle;
  private TextMesh displayGlideRatio;
  private TextMesh displayGNDspeed;
  private TextMesh displayAirspeed;
  private TextMesh displayASL;//ASL高度
  private TextMesh displayAGL;//AGL高度
  private TextMesh displayHDG;
  private TextMesh displayVario;

  private Transform tWindArrow;
  public string altUnit = "ft";
  public string speedUnit = "kts";
   public string varioSpeedUnit = "kts";
 
  public float altConvFactor = 3.28084f;
  public float speedConvFactor = 1.94384f;//meter to knot
  public float varioConvFactor = 1.94384f;//meter to knot
  
  private float wAngleRelative;
  private float targetY;

  //other
  private Transform t;

	void Start () {
    t = transform;
  	// FindGameObjectWithTag returns null when no object has the tag, and reading .transform from
  	// that null throws.
  	tWindArrow = GameObject.FindGameObjectWithTag("WindArrow").transform;
    InvokeRepeating("SlowUpdate", 0, 0.1f);
    displayWind = GameObject.FindGameObjectWithTag("uiDisplayWind").GetComponent<TextMesh>();
    displayFlapsAngle = GameObject.FindGameObjectWithTag("uiDisplayFlapsAngle").GetComponent<TextMesh>();
    displayGlideRatio = GameObject.FindGameObjectWithTag("uiDisplayGlideRatio").GetComponent<TextMesh>();
    displayGNDspeed =  GameObject.FindGameObjectWithTag("uiDisplayGNDspd").GetComponent<TextMesh>();
    displayASL =  GameObject.FindGameObjectWithTag("uiDisplayASL").GetComponent<TextMesh>();
    displayAGL =  GameObject.FindGameObjectWithTag("uiDisplayAGL").GetComponent<TextMesh>();
    displayAirspeed =  GameObject.FindGameObjectWithTag("uiDisplayAS").GetComponent<TextMesh>();
    displayHDG =  GameObject.FindGameObjectWithTag("uiDisplayHDG").GetComponent<TextMesh>();
    displayVario =  GameObject.FindGameObjectWithTag("uiDisplayVario").GetComponent<TextMesh>();
    
    // The flap readout is shown only when the control model reports a flap.
    if(simControl.hasFlap) displayFlapsAngle.gameObject.SetActive(true);
    else displayFlapsAngle.gameObject.SetActive(false);
    
  }

  void SlowUpdate(){
    //display wind
    float wDir = Utils.ContAngle(simAircraft.vWind, Vector3.forward, Vector3.up); //0~360
	// The result is remapped into 0..360: a positive result becomes 360 minus itself, and a
	// negative one becomes its absolute value. For example, +90 becomes 270 and −90 becomes 90.
	if(wDir>0) wDir = 360f - wDir;
	else wDir = -wDir;
	
    displayWind.text = string.Format("{1:00} " + speedUnit, wDir, simAircraft.vWind.magnitude*speedConvFactor);

    //display the relative wind angle
	wAngleRelative = Utils.ContAngle(simAircraft.vWind, t.forward, Vector3.up);
	// Same remap plus 180, which flips the arrow. For example, +90 gives 450 and −90 gives 270.
	// Values past 360 are fine because LerpAngle wraps.
	if(wAngleRelative>0) wAngleRelative = 360f - wAngleRelative + 180f;//change to 0~360 360~0
	else wAngleRelative = -wAngleRelative + 180f;

	// LerpAngle takes the shorter way around 360 and moves Time.deltaTime × 2 of the gap each
	// call, so the arrow swings smoothly.
	targetY = Mathf.LerpAngle(tWindArrow.localEulerAngles.y, wAngleRelative, Time.deltaTime * 2f);
	tWindArrow.localEulerAngles = new Vector3(0, targetY, 0);
    
    // flapPosition must be a valid index into flapsAngle.
    displayFlapsAngle.text = "FLP:" + simControl.flapsAngle[simControl.flapPosition];
    displayGlideRatio.text = "L/D:" + string.Format("{0:0.0}", simVario.glideRatio);
    displayGNDspeed.text = "G/S: "+string.Format("{0:0} " + speedUnit, simAircraft.fwdGndspeed * speedConvFactor);
    displayAirspeed.text = "A/S: "+string.Format("{0:0} " + speedUnit, simAircraft.fwdAirspeed * speedConvFactor);
    displayHDG.text = "HDG: "+ string.Format("{0:000} ", simAircraft.transform.eulerAngles.y);
    displayVario.text = "V: "+string.Format("{0:0.00} " + varioSpeedUnit, simVario.varioValue * varioConvFactor);
    // Altitude is in metres; with the default factor, 1000 m shows as 3281 ft.
    displayASL.text = "ASL:" + string.Format("{0:0} ", simAircraft.altitude * altConvFactor)+altUnit;
    displayAGL.text = "AGL:" + string.Format("{0:0} ", simAircraft.altitudeAGL * altConvFactor)+altUnit;
  }

}
