/*
 * Plays a short clip when the flap position, gear state or spoiler input differs from the value
 * seen on the previous frame, and drives two looping wind sources from airspeed. Start seeds the
 * previous-state fields so nothing fires on the first frame. Update compares, plays, then stores
 * the current values. hookReleased is reached by name through the winch's broadcast.
 */
using UnityEngine;

public class SimSoundEffectManager : MonoBehaviour{

	// Any components we need

	public Rigidbody rigid;
	public SimAircraft aircraft;
	public SimAircraftControl aircraftControl;
	public ControlStickAnimationMixing animationMixer;

	public AudioSource windINT;
	public AudioSource windEXT;
	public AudioSource flaps;
	public AudioSource gear;
	public AudioSource stick;
	public AudioSource spoiler;
	public AudioSource hook;

	// Conditional variables

	private float airspeed;
	private bool prevGear;
	private int prevFlapPos;
	private float prevSpoiler;
	private bool prevHookStatus;

	/// <summary>
	/// Volume and pitch rise linearly with airspeed: at 40 the volume is 0.3 and the pitch 40 ×
	/// 0.0075 + 0.9 = 1.2.
	/// </summary>
	private float windINT_vol_factor = 0.0075f;
	private float windINT_pitch_factor = 0.0075f;
	private float windINT_pitch_offset = 0.9f;

	private float windEXT_vol_factor = 0.0075f;
	private float windEXT_pitch_factor = 0.0075f;
	private float windEXT_pitch_offset = 0.9f;

	// Use this for initialization
	void Start () {
		if (aircraftControl)
		{
			prevFlapPos = aircraftControl.flapPosition;
			if (animationMixer) prevGear = animationMixer.gearDown;
			prevSpoiler = aircraftControl.inputSpoiler;

		}
	}


	/// <summary>
	/// The playing check keeps repeated broadcasts from restarting the clip.
	/// </summary>
	void hookReleased(){
		if ((hook != null) && !hook.isPlaying) 
		{
			hook.Play();		
		}
	}

	void Update(){

		// A clip plays only if a change is seen while it is idle; a change made during playback is
		// still stored below, so it never triggers a later play.
		if ((aircraftControl != null) && (aircraftControl.flapPosition != prevFlapPos ) && !flaps.isPlaying){
			flaps.Play();
		}
		
		
		if((animationMixer != null) && (animationMixer.gearDown != prevGear) && !gear.isPlaying){
			gear.Play();			
		}
		
		if((aircraftControl != null) && (aircraftControl.inputSpoiler != prevSpoiler) && !spoiler.isPlaying){
			spoiler.Play();			
		}


		// record status in known frame 
		if (animationMixer) {
			// This must run after the comparisons above; storing first would make every current
			// value equal its previous one, so no change would ever be detected.
			prevGear = animationMixer.gearDown;	
		}	

		if (aircraftControl) {
			prevFlapPos = aircraftControl.flapPosition;	
			prevSpoiler = aircraftControl.inputSpoiler;
		}
		
		// get speed
		if (aircraft){
			// The aircraft's forward airspeed wins over rigidbody speed; with neither set,
			// airspeed keeps its last value, starting at zero.
			airspeed = aircraft.fwdAirspeed;		
		}else if (rigid){
			airspeed = rigid.velocity.magnitude;
		}

		// Wind sound 
		
		if (windINT){
			// Volume reaches 1 at an airspeed of about 133.
			windINT.volume = airspeed * windINT_vol_factor;
			windINT.pitch = airspeed * windINT_pitch_factor + windINT_pitch_offset;
		}
		
		if (windEXT){
			windEXT.volume = airspeed * windEXT_vol_factor;
			windEXT.pitch = airspeed * windEXT_pitch_factor + windEXT_pitch_offset;
		}
	}
	
}
