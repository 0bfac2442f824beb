/*
 * Drives this camera's field of view from the pinch value, clamps it to 10..70 degrees, and copies
 * the result to a child camera.
 */
using UnityEngine;


public class CameraZoomController : MonoBehaviour
{
	public TouchReceiverZoomPanExtension touchReceiverExt;
	public Camera childCamera;
	float zoomMag;
			
    float maxFOV = 70.0f;
    float minFOV = 10.0f;
    float fov;
	

	public bool usePresetDefaultFOV = true;
	float defaultFOV = 60.0f;
	
	void Start()
	{
		// When the preset is used, the stored preference replaces the 60-degree default.
		if ( usePresetDefaultFOV ) { defaultFOV = PlayerPrefs.GetFloat(Utils.keyViewDefaultFOV); } 
		camera.fieldOfView = defaultFOV;
		fov = camera.fieldOfView;
	}
	 
    void FixedUpdate () {
		fov = fov - touchReceiverExt.zoom_mag * 0.1f; 
        fov       = Mathf.Max(fov, minFOV);
        fov       = Mathf.Min(fov, maxFOV);
        camera.fieldOfView    = fov;

 		// The child camera takes the already clamped value, so both cameras always share one field
 		// of view.
 		childCamera.fieldOfView = camera.fieldOfView;
    }
	
	/// <summary>
	/// Only the stored fov changes here. The next FixedUpdate applies it to both cameras.
	/// </summary>
	void ResetZoom()
	{
		fov = defaultFOV;
	}
	
}
