using UnityEngine;

[RequireComponent(typeof(Camera))]
public class FloatingOrigin : MonoBehaviour
{
    // the threshold distance from the origin the reference object has to move before the origin is changed to match
    public float threshold = 100f;
	public bool isActive = true;

    void LateUpdate()
    {
		// The warning repeats every frame while inactive.
		if (!isActive) {
			Debug.LogWarning ("Floating point disabled");
			return;
		}
     	// Past the threshold, the world shifts by the camera position so the camera returns to the
     	// origin.
     	Vector3 cameraPosition = this.gameObject.transform.position;

        if (cameraPosition.magnitude > threshold)
        {
            // gather up references to AudioSources as the Listener location is relative, and needs to be fixed
            Object[] allAS = FindObjectsOfType(typeof(AudioSource));
            foreach (Object o in allAS)
            {
                AudioSource a = (AudioSource )o;
                a.velocityUpdateMode = AudioVelocityUpdateMode.Dynamic;
            }

            Object[] sceneObjects = FindObjectsOfType(typeof(Transform));
            foreach (Object o in sceneObjects)
            {
                Transform t = (Transform)o;
                // Only root transforms move, and children follow them. Layer 9 and the
                // CloudManager object stay put.
                if (t.parent == null && t.gameObject.layer!= 9 && t.gameObject.tag != "CloudManager")
                {
                    t.position -= cameraPosition;
                }
            }

        }
    }
}
