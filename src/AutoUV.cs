using UnityEngine;

/// <summary>
/// This class holds only path settings and has no methods.
/// </summary>
[ExecuteInEditMode]// Tell unity that this script can be run in edit mode
public class AutoUV : MonoBehaviour {
	public bool isGenerateMaterial;

	public string terrainPath = "Models/Terrains/Omarama_NewZealand/";
	public string texturePath = "Textures/256/";
	public string materialPath = "Materials/";

}
