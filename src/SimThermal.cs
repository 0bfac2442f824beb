/*
 * Spawns cloud prefabs above a thermal volume and tints the volume by the sign of its updraft.
 * SetUpDraftSpeed and SetVisual are private, so they are reached by name.
 */
using UnityEngine;

public class SimThermal : MonoBehaviour {

	public float upDraftSpeed;
	public GameObject[] cloudPrefabs;
	public Color coldAir = Color.blue;
	public Color hotAir = Color.red;

	private float cloudScale = 0.25f;
	private int cloudRenderMax = 1;

	// Use this for initialization
	void Start () {
		
		// Half the vertical scale above the pivot: a y scale of 200 at y = 0 gives 100.
		float cloudY = transform.localScale.y/2 + transform.position.y;
		
		for(int i = 0; i < cloudRenderMax; i++)
		{
			float cloudX = 0, cloudZ = 0;
		
			int k = Random.Range(0, cloudPrefabs.Length);

			GameObject cloud = (GameObject)Instantiate(cloudPrefabs[k], new Vector3(transform.position.x + cloudX, cloudY, transform.position.z + cloudZ), Quaternion.identity);
			
			// Clouds scale uniformly by a quarter of the volume's x scale, so an x scale of 400
			// gives 100.
			cloud.transform.localScale = new Vector3(cloudScale * transform.localScale.x,
				                                     cloudScale * transform.localScale.x,
			                                         cloudScale * transform.localScale.x);
			
			cloud.AddComponent<CloudBillboard>();
			// Parenting ties the clouds to the thermal, so destroying it also removes them.
			cloud.transform.parent = gameObject.transform;
			cloud.renderer.castShadows = false;
			cloud.renderer.receiveShadows = false;
			cloud.isStatic = true;
		}

	}

	void SetUpDraftSpeed ( float val) {
		if(val == 0) {
			// A zero speed removes the whole game object, not just this component.
			Destroy(gameObject);
			return;
		}

		upDraftSpeed = val;
		Color thermalColor;
		if(upDraftSpeed < 0) {
			thermalColor = coldAir;
		} else {
			thermalColor = hotAir;
		}
		// The alpha is fixed at 0.05, so either tint stays faint.
		thermalColor.a = 0.05f;
		renderer.material.SetColor("_TintColor", thermalColor);
	}

	void SetVisual(bool status){
		if(status){
			renderer.enabled = true;
		}else{
			renderer.enabled = false;
		}
	}
}
