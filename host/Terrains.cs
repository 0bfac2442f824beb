// The host's terrain prefabs (Resources "Terrains/Terrain_*"), as the Unity project holds them: ground tiles, a hill for ridge lift, sea level, way points, spawn spots with their winches, turn points and the texture managers.
using UnityEngine;

public static class Terrains {
	public const string Path = "Terrains/";
	/// <summary>Pull of each winch on the cable (N), and how far ahead of its spawn spot it stands (m).</summary>
	public const float WinchPower = 2200f, WinchDistance = 1500f;

	class Place {
		public string name, home;
		public float elevation;
		public Vector3 hill;
	}

	static readonly Place[] Places = {
		new Place { name = "Terrain_Zeltweg_Austria", home = "Zeltweg", elevation = 677f, hill = new Vector3(4000f, 0f, 3000f) },
		new Place { name = "Terrain_Alps_Switzerland", home = "Sion", elevation = 482f, hill = new Vector3(-3500f, 0f, 2500f) },
		new Place { name = "Terrain_Coast_California", home = "Hollister", elevation = 70f, hill = new Vector3(3000f, 0f, -3500f) },
	};

	public static void Register() {
		foreach (Place p in Places) Resources.Register(Path + p.name, Build(p));
	}

	static GameObject Build(Place p) {
		GameObject root = Make.Obj(p.name, null);
		Material ground = Make.Mat(p.name + "_ground");

		// Flat tiles, 2 x 2 of 10 km, and a hill of four 20 degree slopes, one facing each way.
		GameObject tiles = Make.Obj("tiles", root);
		for (int i = 0; i < 4; i++) Tile("Terrain_" + i, tiles, new Vector3((i % 2 - 0.5f) * 10000f, 0f, (i / 2 - 0.5f) * 10000f), Quaternion.identity, 10000f, ground);
		string[] faces = { "N", "E", "S", "W" };
		for (int i = 0; i < 4; i++) {
			Quaternion yaw = Quaternion.Euler(0f, i * 90f, 0f);
			Tile("Slope_" + faces[i], tiles, p.hill + yaw * new Vector3(0f, 400f * Mathf.Sin(20f * Mathf.Deg2Rad), 400f * Mathf.Cos(20f * Mathf.Deg2Rad)), yaw * Quaternion.Euler(20f, 0f, 0f), 800f, ground);
		}
		// Each tile's LOD2 and LOD3 textures, by the names LODTerrain loads.
		foreach (Transform t in tiles.transform) foreach (string level in new[] { "LOD2", "LOD3" })
			Resources.Register(Path + p.name + "/" + level + "/" + t.name + (t.name.Contains("Terrain") ? "r2048x2048" : ""), Make.Tex(t.name + "_" + level));
		AutoAddMeshCollider colliders = root.AddComponent<AutoAddMeshCollider>();
		colliders.parentTransform = tiles.transform;
		LODTerrainManager lod = root.AddComponent<LODTerrainManager>();
		lod.terrainParentGO = tiles;
		lod.LOD2_texture_path = Path + p.name + "/LOD2/";
		lod.LOD3_texture_path = Path + p.name + "/LOD3/";

		Make.Obj("SeaLevel", root, 0f, -p.elevation, 0f).tag = "SeaLevel";
		Make.Obj(p.home, root, 0f, 0f, 0f).tag = "wpHome";
		GameObject start = Make.Obj("wpStartPoint", root, 0f, 800f, -3000f);
		start.tag = "wpStartPoint";

		// Two spawn spots a direction, 40 m apart, each facing into the wind with its winch ahead.
		for (int i = 0; i < 4; i++) {
			Quaternion yaw = Quaternion.Euler(0f, new[] { 0f, 180f, 90f, 270f }[i], 0f);
			string dir = new[] { "N", "S", "E", "W" }[i];
			for (int k = 0; k < 2; k++) {
				Vector3 side = yaw * new Vector3(k * 40f, 0f, 0f);
				GameObject spot = Make.Obj("spawnSpot_" + dir + (k + 1), root, yaw * new Vector3(0f, 0.7f, -600f) + side);
				spot.transform.rotation = yaw;
				spot.tag = "spawnSpot_" + dir;
				GameObject winch = Make.Obj("winch_" + dir + (k + 1), root, yaw * new Vector3(0f, 1f, WinchDistance - 600f) + side);
				winch.tag = "Launcher";
				SimWinchLaunch launch = winch.AddComponent<SimWinchLaunch>();
				launch.powerFactor = WinchPower;
				spot.AddComponent<SpawnSpotScript>().winchLauncher = launch;
			}
		}

		// Race turn points (shown only in competition mode): 500 m apart on the start point's heading, wide enough for the wind's drift.
		GameObject tps = Make.Obj("turnPoints", root);
		TurnPointManager tpm = tps.AddComponent<TurnPointManager>();
		tpm.startPoint = start.transform;
		tpm.TurnPoints = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			GameObject tp = Make.Obj("turnPoint" + (i + 1), tps, 0f, 700f, -2600f + i * 500f);
			BoxCollider box = tp.AddComponent<BoxCollider>();
			box.isTrigger = true;
			box.size = new Vector3(1600f, 2000f, 400f);
			tp.AddComponent<TurnPoint>();
			tpm.TurnPoints[i] = tp;
		}

		// Resolution managers: materials, parts and textures for the texture resolution setting.
		GameObject runway = Make.Obj("runway", root, 0f, 0.1f, 0f);
		runway.AddComponent<MeshRenderer>().material = Make.Mat("runway");
		MultiMaterialManager mmm = root.AddComponent<MultiMaterialManager>();
		mmm.FullResMaterial = Make.Mat("runwayFull");
		mmm.HalfResMaterial = Make.Mat("runwayHalf");
		mmm.QuaResMaterial = Make.Mat("runwayQuarter");
		mmm.Targets = new[] { runway };
		PartRenderingManager prm = root.AddComponent<PartRenderingManager>();
		GameObject treesFull = Make.Obj("treesFull", root), treesLow = Make.Obj("treesLow", root);
		prm.PartsToEnable_FullRes = new[] { treesFull };
		prm.PartsToDisable_FullRes = new[] { treesLow };
		prm.PartsToEnable_HalfRes = prm.PartsToEnable_QuatRes = new[] { treesLow };
		prm.PartsToDisable_HalfRes = prm.PartsToDisable_QuatRes = new[] { treesFull };
		TextureResManager trm = root.AddComponent<TextureResManager>();
		string textures = p.name.Substring("Terrain_".Length);
		trm.orgPath = Path + textures + "/Textures/";
		trm.materials = new[] { ground };
		trm.FullRes_Textures_path = new[] { "ground_full" };
		trm.HalfRes_Textures_path = new[] { "ground_half" };
		trm.QuatRes_Textures_path = new[] { "ground_quarter" };
		foreach (string res in new[] { "ground_full", "ground_half", "ground_quarter" }) Resources.Register(trm.orgPath + res, Make.Tex(res));
		return root;
	}

	/// <summary>A tile: a mesh of that width whose top face lies at the tile's origin, on the terrain layer.</summary>
	static void Tile(string name, GameObject parent, Vector3 position, Quaternion rotation, float size, Material material) {
		GameObject go = Make.Obj(name, parent, position);
		go.transform.localRotation = rotation;
		go.layer = Gliders.TerrainLayer;
		go.AddComponent<MeshFilter>().sharedMesh = new Mesh { name = name, bounds = new Bounds(new Vector3(0f, -0.5f, 0f), new Vector3(size, 1f, size)) };
		go.AddComponent<MeshRenderer>().material = material;
	}
}
