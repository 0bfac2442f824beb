/*
 * Adds a LODTerrain to every direct child of terrainParentGO at start and copies this manager's
 * two texture folders into it. getTerrainLOD returns a named child's MeshFilter, or null when the
 * parent or the child is missing.
 */
using UnityEngine;

public class LODTerrainManager : MonoBehaviour {
	
	public string LOD2_texture_path;
	public string LOD3_texture_path;
	
	public GameObject terrainParentGO;
	
	// Use this for initialization
	void Start () {
		for (int childInx = 0; childInx < terrainParentGO.transform.childCount; childInx++)
		{
			GameObject terrain = terrainParentGO.transform.GetChild(childInx).gameObject;
			LODTerrain lodScript =  terrain.AddComponent<LODTerrain>();
			
			lodScript.LOD2_texture_path = LOD2_texture_path;
			lodScript.LOD3_texture_path = LOD3_texture_path;
		}
	}
	
	
	private MeshFilter getTerrainLOD(GameObject parentTerrain, string terrainName){
		if(parentTerrain == null){
			return null;
		}
		
		Transform terrainObj = parentTerrain.transform.FindChild(terrainName);	
		if(terrainObj){
			return terrainObj.GetComponent<MeshFilter>();
		}
		
		
		return null;
	}
}
