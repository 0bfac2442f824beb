/*
 * Turns touch-pad pan values into pitch and yaw of this transform, and pinch values into its
 * uniform scale. Start scales the base sensitivities by the global input settings, finds the pad
 * extension by tag and records the starting local angles. FixedUpdate then adds to the accumulated
 * angles on every physics step and clamps pitch and scale. ResetZoomPan restores the recorded
 * angles and the default scale.
 */
using UnityEngine;
    
public class CameraMountZoomPan : MonoBehaviour
{
	public string touchReceiverExtTag = "uiZoomPanPad";
	public bool enableZoom = true;

	private TouchReceiverZoomPanExtension touchReceiverExt;
	public bool reverseX;
	public bool reverseY;
	public float OffsetX;
	public float OffsetY;
	
	float rotationXSense = 5.0f;
	float rotationYSense = -5.0f;

	float zoomSense = -0.003f;
	float maxScale = 10.0f;
	float minScale = 0.35f;
	float defaultScale = 0.5f;
	
	
	Transform t;
	Vector3 v3Org = Vector3.zero;

	public float x;
	public float y;
	
	void Start()
	{
		this.rotationXSense = 5.0f * GlobalInput.inputHeadPitchSense;
		this.rotationYSense = -5.0f * GlobalInput.inputHeadYawSense;
		this.zoomSense = -0.003f * GlobalInput.inputLookZoomSense;
		touchReceiverExt = GameObject.FindGameObjectWithTag(touchReceiverExtTag).GetComponent<TouchReceiverZoomPanExtension>();
		t = this.transform;
		
		v3Org = t.localEulerAngles;
		
		t.localScale = new Vector3(defaultScale,defaultScale,defaultScale);
	}
	
	 void FixedUpdate () {
		float _rotationXSense = rotationXSense;
		float _rotationYSense = rotationYSense;
		
		if ( reverseX ) { _rotationXSense = -_rotationXSense; }
		if ( reverseY ) { _rotationYSense = -_rotationYSense; }
		
		// The axes are crossed: vertical pan (panY) drives pitch x, and horizontal pan (panX)
		// drives yaw y.
		x = x + touchReceiverExt.panY * _rotationYSense; 
		y = y + touchReceiverExt.panX * _rotationXSense;
		
		// Pitch stops at 80 and at 345 (15 up); x is first brought into 0..360.
		x = Mathf.Repeat(x, 360);
		if ( x > 80 && x < 180) { x = 80;}
		// Example: x = -20 wraps to 340 and is raised to 345, so looking up stops at 15 degrees.
		if ( x < 345 && x >= 180 ) {x = 345;}
		
		t.localEulerAngles = new Vector3(x,y,0);
		if ( enableZoom )
		{	
			float tmpScale = t.localScale.x;
			
			// zoomSense is negative, so a positive zoom_mag shrinks the scale. The result is then
			// clamped to 0.35..10.
			tmpScale = tmpScale + touchReceiverExt.zoom_mag * zoomSense;
			if ( tmpScale < minScale ) { tmpScale = minScale; }
			if ( tmpScale > maxScale ) { tmpScale = maxScale; }
		
			t.localScale = new Vector3(tmpScale,tmpScale,tmpScale);
		}

    }
	
	void ResetZoomPan()
	{
		// t is only set in Start, so a reset sent before Start does nothing.
		if ( t )
		{
			t.localEulerAngles = v3Org;
			x = 0.0f;
			y = 0.0f;
			t.localScale = new Vector3(defaultScale,defaultScale,defaultScale);
		}
	}
}
