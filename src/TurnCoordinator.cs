/*
 * Drives a turn coordinator every updatePeriod seconds. The slip ball swings with the aircraft's
 * sideways airspeed, and the turn needle with the change in yaw since the previous update; each is
 * scaled, clamped to its limit and optionally reversed. Either part may be left unassigned.
 * prevHdg persists between calls, so the needle's reading depends on updatePeriod.
 */
using UnityEngine;

public class TurnCoordinator : MonoBehaviour {
  public SimAircraft aircraft;
  public float ballSense = 100f;
  public float turnSense = 10f;
  public Transform tball;
  public Transform tTurnIndicator;
  public string RotateAxis = "Z";
  public bool isBallReverse = true;
  public bool isTurnReverse = true;
  public float maxBallAngle = 20f;
  public float maxTurnAngle = 60f;

  private Transform t;
  private float prevHdg;
  private float vSide;

  private float angle;
  private float ballAngle;
  private float heading;
  public float updatePeriod = 0.1f;

  void Start () {
    t = aircraft.gameObject.transform;
    InvokeRepeating("SlowUpdate", 0, updatePeriod);
  }

  void SlowUpdate() {
  
    //get value
    vSide = aircraft.vFuseAirspeedLocal.x;
    
    //turn the ball
    if(tball){
      // For example, 0.1 m/s sideways × 100 gives 10°, inside the 20° limit; 0.3 m/s would give
      // 30° and clamp to 20°.
      ballAngle = vSide*ballSense;
      if(ballAngle < -maxBallAngle){
      	ballAngle = -maxBallAngle;
      }
      if(ballAngle > maxBallAngle){
      	ballAngle = maxBallAngle;
      }
      if(isBallReverse) ballAngle = -ballAngle;
      
      switch(RotateAxis){
        case "X":
        if(tball)tball.localEulerAngles = new Vector3(ballAngle, 0, 0);
        break;
        case "Y":
        if(tball)tball.localEulerAngles = new Vector3(0, ballAngle, 0);
        break;
        case "Z":
        if(tball)tball.localEulerAngles = new Vector3(0, 0, ballAngle);
        break;
      }
    }
    
    //roll the turning indicator
    if(tTurnIndicator){
      heading = t.rotation.eulerAngles.y;
      // The change is measured per update, not per second. For example, 2° of yaw between updates
      // × 10 gives 20°.
      angle = (heading - prevHdg) * turnSense;
      if(angle > maxTurnAngle){
      	angle = maxTurnAngle;
      }
      if(angle < -maxTurnAngle){
      	angle = -maxTurnAngle;
      }
      if(isTurnReverse) angle = -angle;
      tTurnIndicator.localEulerAngles = new Vector3(angle,0,0);
      
      switch(RotateAxis){
        case "X":
        if(tTurnIndicator)tTurnIndicator.localEulerAngles = new Vector3(angle, 0, 0);
        break;
        case "Y":
        if(tTurnIndicator)tTurnIndicator.localEulerAngles = new Vector3(0, angle, 0);
        break;
        case "Z":
        if(tTurnIndicator)tTurnIndicator.localEulerAngles = new Vector3(0, 0, angle);
        break;
      }
      
      // Saved after drawing, so the next update measures from this heading.
      prevHdg = heading;
    }
  }

}
