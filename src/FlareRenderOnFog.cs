using UnityEngine;

public class FlareRenderOnFog : MonoBehaviour {
	public LensFlare lensFlare;
	
	// Update is called once per frame
	void Update () {
		// The flare shows only while fog is on. This is checked every frame.
		if ( RenderSettings.fog )
		{
			lensFlare.enabled = true;
		}else
		{
			lensFlare.enabled = false;
		}
	}
}
