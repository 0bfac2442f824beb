/*
 * Poses the aircraft's control surface animations from the current control inputs. Each clip is
 * prepared in Start with speed 0, so FixedUpdate can scrub its time directly instead of playing
 * it. The landing gear is different: its clip plays forward or backward at gearSpeed when toggled,
 * and animationLimitControl stops it at either end. The gear button's taps are routed here, and
 * gear changes are written back to the aircraft and announced upward.
 */
using UnityEngine;

//CONTROL ANIMATION FOR MIXING//
public class ControlStickAnimationMixing : MonoBehaviour {
	public SimAircraft aircraft;
	public Animation target;
	public SimAircraftControl aircraftControl;
	
	public bool retract = true;
	public bool flaps = true;
	public bool gearDown = true;
	public bool hasGear = true;
	
	public float gearSpeed = 2.0f;
	
	public float ail_Sense = -20.0f; //aileron control sensitivity
	public float ele_Sense = -20.0f; //elevator control sensitivity
	
	void Start () {
		TouchReceiver gearControl = GameObject.FindGameObjectWithTag("uiControlGear").GetComponent<TouchReceiver>();
		// Redirects the gear button's touch events to this object, so its taps arrive in TouchTap.
		gearControl.touchEventTarget = this.gameObject;
		
		// Aircraft without gear hide the gear button entirely.
		if ( !hasGear ) { gearControl.gameObject.SetActive(false); }
		
		prepareAnimation("elevator", AnimationBlendMode.Blend);
		prepareAnimation("aileron", AnimationBlendMode.Blend);
		prepareAnimation("rudder", AnimationBlendMode.Blend);
		
		prepareAnimation("spoilers", AnimationBlendMode.Blend);
		if ( flaps ) { prepareAnimation("flaps", AnimationBlendMode.Blend); }
		
	}
	
	void FixedUpdate () {		
		//TIME CONTROL - MIXING//
		animateTarget("elevator", ele_Sense, 10.0f, aircraftControl.inputEle, true);
		animateTarget("aileron", ail_Sense, 10.0f, aircraftControl.inputAil, true);
		animateTarget("rudder", 10.0f, 10.0f, aircraftControl.inputRud, true);
		
		//animateTarget(animationName, sensitivity, smooth, control input)
		animateTarget("spoilers", 10.0f, 1000.0f, -aircraftControl.inputSpoiler, false);
		// With a sensitivity of 1, flapPosition maps directly to clip seconds.
		if ( flaps ) { animateTarget("flaps", 1.0f, 5.0f, aircraftControl.flapPosition, false); }
		
		if ( retract )
		{
			animationLimitControl("gear");
		}
		
		
	}
	
	void animateTarget (string clipName, float sens, float smooth, float controlInput, bool directional)
	{
		float tmpTime;
		
		// Directional clips rest at their midpoint. Example for a 2 s clip with sens -20: input 0
		// gives 1 s, and input 0.05 gives -1 + 1 = 0 s.
		if ( directional ) { tmpTime = (controlInput * sens) + (target.animation[clipName].length * 0.5f); }
		else { tmpTime = (controlInput * sens); }
		
		// The target is clamped into the clip's length before smoothing, so the time never leaves
		// the clip.
		if (tmpTime < 0f) { tmpTime = 0f; }
		if (tmpTime > target.animation[clipName].length) { tmpTime = target.animation[clipName].length; }
		// Eases toward the target by deltaTime * smooth each step. Large smooth values, such as
		// the 1000 used for the spoilers, reach the target at once.
		target.animation[clipName].time = Mathf.Lerp(target.animation[clipName].time, tmpTime, Time.deltaTime * smooth);
		
		 
	}
	
	//Alterantive Animation Limit Control
	void animationLimitControl (string clipName)
	{
		// When the gear clip passes either end, its speed is set to zero and its time is pinned,
		// so it holds the fully up or fully down pose.
		if ( target.animation[clipName].time < 0 ) {
			target.animation[clipName].speed = 0.0f;
			target.animation[clipName].time = 0.0f;
		}
		if ( target.animation[clipName].time > target.animation[clipName].length ) {
			target.animation[clipName].speed = 0.0f;
			target.animation[clipName].time = target.animation[clipName].length;
		}
	}
	
	void prepareAnimation (string animationName, AnimationBlendMode blend)
	{
		target.animation[animationName].blendMode = blend;
		target.animation.Blend(animationName);
		// Speed 0 keeps the clip frozen, so only its time setting moves the surface.
		target.animation[animationName].speed = 0.0f;
	}
	
	void TouchTap (string source)
	{
		switch (source) {
			case "gear":
				if ( gearDown )	SetGearUp();
				else SetGearDown();			
				break;
		}
	}

	void GameRestart()
	{
		// On restart, gear that is up is lowered through the same toggle path.
		if ( !gearDown ) { TouchTap("gear"); }
	}


	public void SetGearUp() {
		// Does nothing when the gear is already up or the aircraft has no gear.
		if (gearDown && hasGear) {
			target.animation["gear"].speed = gearSpeed;
			this.gearDown = false;
			target.animation.Blend("gear");

			// Keeps the aircraft's gear flag in step with the animation state.
			aircraft.gearDown = this.gearDown;

			this.SendMessageUpwards("LandingGearUp", true);
		} 
	}

	/// <summary>
	/// Mirrors SetGearUp: it plays the clip backward and sends false upward.
	/// </summary>
	public void SetGearDown() {
		if (!gearDown && hasGear) {
			target.animation["gear"].speed = -gearSpeed;
			this.gearDown = true;
			target.animation.Blend("gear");

			aircraft.gearDown = this.gearDown;

			this.SendMessageUpwards("LandingGearUp", false);
		} 

	}
}
