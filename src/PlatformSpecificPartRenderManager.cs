using UnityEngine;

/// <summary>
/// Holds part lists but does nothing when it starts.
/// </summary>
public class PlatformSpecificPartRenderManager : MonoBehaviour {
	
	public GameObject[] partsToDisable;
	public GameObject[] partsToEnable;

	// Use this for initialization
	void Start () {
	}
}
