using UnityEngine;

public class CameraMountScript : MonoBehaviour {

	// Link variable to Mountpoint in Player bellow
	public GameObject mountPoint;
	public string mountPointTag = "CamMount1";
	public string pivotPointTag = "CamPivot1";
	
	public Transform t;
	
	public Transform t_end;
	public Transform t_end_pivot;

	// EnableHeadNod or enable the movement of camera according to head movement (x, y, + z).
	public bool EnableHeadNod = true;
	private int systemHeadNodEnable;
	
	// Use this for initialization
	void Start () {
		// GetInt returns 0 when the key is missing, so head nod is off by default; this only turns
		// it off, never on.
		systemHeadNodEnable = PlayerPrefs.GetInt(Utils.keyEnableHeadNod);

		if (systemHeadNodEnable == 0) {
			EnableHeadNod = false;
		}

		t = transform;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Find the mount point that not assigned during the initialisation
		if(mountPoint == null){
			// Searched every frame until the tagged mount appears.
			mountPoint = GameObject.FindGameObjectWithTag(mountPointTag);
			
			if(mountPoint == null){
				return;
			}
			
			t_end = mountPoint.transform;
			
			// The pivot is looked up only once, together with the mount.
			t_end_pivot = GameObject.FindGameObjectWithTag(pivotPointTag).transform;
			
		}else{// Then continue to pertanmeter the mountpoint in every frame
			
			// Copied every frame; the frame that finds the mount does not move the camera yet.
			t.position = t_end.position;
			t.rotation = t_end.rotation;
		}
		
	}
}
