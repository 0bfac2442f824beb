/*
 * Shows, swaps or hides one terrain tile's texture according to its distance from the object
 * tagged Player. Start schedules SlowUpdate every half second and schedules Once after one second;
 * Once replaces the built-in distance limits with values from PlayerPrefs. SlowUpdate spends its
 * first calls finding the player, then picks level 2, level 3 or hidden. LoadTexture builds a
 * Resources path from that level's folder and the object's name, and swaps the texture only when
 * both the level and the path have changed.
 */
using UnityEngine;

public class LODTerrain : MonoBehaviour {
	
	private float Lod_2_MaxDistance = 20000f;
	private float	Lod_3_MaxDistance = 30000f;
	
	private int LODLevel;
	
	public string LOD2_texture_path;
	public string LOD3_texture_path;
	
	private GameObject player;
	
	private Transform  t;
	private Transform  t_player;
	public float dist;
	
	private MeshFilter	myMesh;
	private Renderer	myRenderer;
	
	public	Texture mainTexture;

	/// <summary>
	/// -1 matches neither texture level, so the first SlowUpdate that picks level 2 or 3 passes
	/// LoadTexture's change check.
	/// </summary>
	private int prevLODLevel = -1;

	private string prevTexturePath = "-1";
	private	string currTexturePath = string.Empty;

	void Start () {
		t = transform;
		myMesh = gameObject.GetComponent<MeshFilter>();
		myRenderer = renderer;

		InvokeRepeating("SlowUpdate", 0, 0.5f);
		Invoke("Once", 1f);
	}

	void Once()
	{
		Lod_2_MaxDistance = PlayerPrefs.GetFloat(Utils.keyTerrainLOD2MaxDistance);
		Lod_3_MaxDistance = PlayerPrefs.GetFloat(Utils.keyTerrainLOD3MaxDistance);

	}

	void SlowUpdate(){
		
		if(player == null)
		{
			player = GameObject.FindGameObjectWithTag("Player");
			if(player){
				t_player = player.transform;
			}
			
			return;
		}
		
		dist = Vector3.Distance(t_player.position, t.position);
		
		//LOD 2
		if(dist <= Lod_2_MaxDistance){
			LODLevel = 2;
			if(myRenderer){
				myRenderer.enabled = true;
			}
			
			LoadTexture(LOD2_texture_path);
			prevLODLevel = LODLevel;
		}
		//LOD 3
		else if(dist > Lod_2_MaxDistance && dist <= Lod_3_MaxDistance ){
			LODLevel = 3;
			if(myRenderer){
				myRenderer.enabled = true;
			}
			LoadTexture(LOD3_texture_path);
			prevLODLevel = LODLevel;
			
		}
		
		else if(dist > Lod_3_MaxDistance ){
			LODLevel = -1;
			prevLODLevel = LODLevel;
			if(myRenderer){
				myRenderer.enabled = false;
			}
		}	
	}


	private void LoadTexture(string path)
	{
		// Names containing "Terrain" load folder + name + "r2048x2048"; other names load folder +
		// name.
		if(t.name.Contains("Terrain")){
			currTexturePath = path + t.name + "r2048x2048";
		}
		else{
			currTexturePath = path + t.name;
		}
		
		//Avoid loading the same texture.
		if(LODLevel != prevLODLevel && currTexturePath != prevTexturePath){
			Resources.UnloadAsset(mainTexture);
			mainTexture = (Texture) Resources.Load(currTexturePath);
			transform.renderer.material.SetTexture("_MainTex", mainTexture);
			
			prevTexturePath  = currTexturePath;
		}

	}
}
