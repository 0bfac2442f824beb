/*
 * Places the object at startup from a position given in units of the GUI camera's half extents.
 */
using UnityEngine;
[RequireComponent(typeof(TouchReceiver))]
public class TouchObjectEditor : MonoBehaviour {
	Camera guiCamera;
	public GameObject guiCam;
	private Transform t;
	public Vector2 position = Vector2.zero;

	void Awake() {
		
		if(guiCam)
		{
		guiCamera = guiCam.camera;
		t = transform;
		t.localPosition = transformer(position.x, position.y, t.position.z);
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public Vector3 transformer(float x, float y, float z)
	{
		// Orthographic size is half the view height, so x=1, y=1 with size 5 and aspect 1.5 gives
		// (7.5, 5).
		return new Vector3(x*guiCamera.aspect*guiCamera.orthographicSize, y*(guiCamera.orthographicSize), z);
	}
}
