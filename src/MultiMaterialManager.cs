/*
 * One second after start, reads the texture-resolution setting and assigns the full, half or
 * quarter material to every Target's Renderer for values 1, 2 or 3; any other value leaves the
 * materials as they are.
 */
using UnityEngine;

public class MultiMaterialManager : MonoBehaviour {

	public Material FullResMaterial;
	public Material HalfResMaterial;
	public Material QuaResMaterial;
	public GameObject[] Targets;

	void Start () {
		Invoke("Once", 1f);
	}

	void Once(){

		int res = PlayerPrefs.GetInt (Utils.keyTextureResolution);

		Material targetMaterial = null;
		switch (res) {

		case 1: //full res
			targetMaterial = FullResMaterial;
			break;
		case 2: //half res
			targetMaterial = HalfResMaterial;
			break;
		case 3: //quat res
			targetMaterial = QuaResMaterial;
			break;
		}


		if(targetMaterial){
			foreach(GameObject g in Targets){
				g.GetComponent<Renderer>().material = targetMaterial;
			}
		}
	}
}
