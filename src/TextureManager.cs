/*
 * At start, sets the material's main texture only when the global distribution and game mode both
 * match this component's settings. ExecuteInEditMode makes this also run in the editor.
 */
using UnityEngine;

[ExecuteInEditMode]
public class TextureManager : MonoBehaviour
{
	public Material material;

	public Texture texture;

	public GameModeManager.Distribution gameDistribution;

	public GameModeManager.GameMode gameMode;

	private void Start()
	{
		ApplySettings();
	}

	private void ApplySettings()
	{
		if (GlobalGeneric.gameDistribution == gameDistribution && GlobalGeneric.gameMode == gameMode)
		{
			Debug.Log("Apply Texture for: " + GlobalGeneric.gameDistribution.ToString() + ", " + GlobalGeneric.gameMode.ToString());
			material.SetTexture("_MainTex", texture);
		}
	}
}
