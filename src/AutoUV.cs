using UnityEngine;

[ExecuteInEditMode]// Tell unity that this script can be run in edit mode
public class AutoUV : MonoBehaviour {
	/// <summary>
	/// This class holds only path settings and has no methods.
	/// </summary>
	public bool isGenerateMaterial;

	public string terrainPath = "Models/Terrains/Omarama_NewZealand/";
	public string texturePath = "Textures/256/";
	public string materialPath = "Materials/";

}
