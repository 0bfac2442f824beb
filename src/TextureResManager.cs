/*
 * One second after start, replaces each material's main texture with a full, half or quarter
 * resolution version loaded from Resources. The tier comes from testMode or, when testMode is
 * None, from the stored texture resolution preference: 1 full, 2 half, 3 quarter. On destroy,
 * every material is set to its quarter resolution texture.
 */
using UnityEngine;

public class TextureResManager : MonoBehaviour
{
	public enum TestMode
	{
		None,
		FullRes,
		HalfRes,
		QuatRes
	}

	public TestMode testMode;

	public Material[] materials;

	public string[] FullRes_Textures_path;

	public string[] HalfRes_Textures_path;

	public string[] QuatRes_Textures_path;

	public bool ignoreQuarterRest = true;

	public string orgPath = "Terrains/Zeltweg_Austria/Textures/";

	private void Start()
	{
		Invoke("Once", 1f);
	}

	private void Once()
	{
		int resolution = 3;
		if (testMode == TestMode.QuatRes)
		{
			Debug.LogWarning("Testing Quarter Resolution");
			resolution = 3;
		}
		else if (testMode == TestMode.HalfRes)
		{
			Debug.LogWarning("Testing Half Resolution");
			resolution = 2;
		}
		else if (testMode == TestMode.FullRes)
		{
			Debug.LogWarning("Testing Full Resolution");
			resolution = 1;
		}
		else
		{
			resolution = PlayerPrefs.GetInt(Utils.keyTextureResolution);
		}
		// Index i pairs material i with entry i of the chosen path array, so that array needs at
		// least as many entries as there are materials.
		for (int i = 0; i < materials.Length; i++)
		{
			switch (resolution)
			{
			case 1:
				materials[i].mainTexture = (Texture)Resources.Load(orgPath + FullRes_Textures_path[i]);
				break;
			case 2:
				materials[i].mainTexture = (Texture)Resources.Load(orgPath + HalfRes_Textures_path[i]);
				break;
			case 3:
				// With ignoreQuarterRest true, its default, tier 3 keeps the current texture. A
				// stored value outside 1 to 3 also keeps it.
				if (!ignoreQuarterRest)
				{
					materials[i].mainTexture = (Texture)Resources.Load(orgPath + QuatRes_Textures_path[i]);
				}
				break;
			}
			// Unloading after each material lets the replaced texture be freed before the next one
			// loads.
			Resources.UnloadUnusedAssets();
		}
	}

	private void OnDestroy()
	{
		for (int i = 0; i < materials.Length; i++)
		{
			// This runs regardless of ignoreQuarterRest, always loading the quarter resolution
			// paths.
			materials[i].mainTexture = (Texture)Resources.Load(orgPath + QuatRes_Textures_path[i]);
		}
	}
}
