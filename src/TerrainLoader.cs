/*
 * Makes sure the terrain for the stored location exists. It reuses a scene object with that name,
 * or else loads the prefab from Resources under terrainPath, instantiates it and parents it to
 * gameManager. It then fills gameManager's spawn spot arrays by tag.
 */
using UnityEngine;

public class TerrainLoader : MonoBehaviour
{
	public GameManager gameManager;

	public string terrainPath;

	public GameObject terrain;

	private void Start()
	{
		string locationName = PlayerPrefs.GetString(Utils.keyLocationName);
		terrain = GameObject.Find(locationName);
		// Instantiate is only reached when no object with the location name exists, so an already
		// present terrain is never duplicated.
		if (terrain == null)
		{
			terrain = (GameObject)Instantiate(Resources.Load(terrainPath + locationName));
			terrain.transform.parent = gameManager.transform;
		}
		gameManager.spawnSpots_N = FindSpawnSpots("spawnSpot_N");
		gameManager.spawnSpots_S = FindSpawnSpots("spawnSpot_S");
		gameManager.spawnSpots_E = FindSpawnSpots("spawnSpot_E");
		gameManager.spawnSpots_W = FindSpawnSpots("spawnSpot_W");
		gameManager.spawnSpots_NE = FindSpawnSpots("spawnSpot_N");
		gameManager.spawnSpots_NW = FindSpawnSpots("spawnSpot_W");
		gameManager.spawnSpots_SE = FindSpawnSpots("spawnSpot_E");
		gameManager.spawnSpots_SW = FindSpawnSpots("spawnSpot_S");
	}

	private GameObject[] FindSpawnSpots(string tag)
	{
		// Returns an empty array when no active object carries the tag.
		return GameObject.FindGameObjectsWithTag(tag);
	}
}
