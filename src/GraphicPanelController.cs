/*
 * Keeps the graphics settings panel's sliders, fog checkbox and texture popup in step with the
 * static GlobalGraphic values. On enable, stored settings are loaded and pushed into the widgets.
 * Each frame, Update reads the widgets back, scales each slider into a world value, writes the
 * results to GlobalGraphic and refreshes the readout labels. On disable, the values are saved.
 * UpdateGUI divides by the same maxima that Update multiplies by, so the two map in opposite
 * directions.
 */
using UnityEngine;

public class GraphicPanelController : MonoBehaviour
{
	public UISlider sld_Vis_Dist;

	public UISlider sld_Cloud_Vis_Dist;

	public UISlider sld_Thermal_Vis_Dist;

	public UISlider sld_DefaultFOV;

	public UILabel lbl_Vis_Dist;

	public UILabel lbl_Cloud_Vis_Dist;

	public UILabel lbl_Thermal_Vis_Dist;

	public UILabel lbl_DefaultFOV;

	public UICheckbox chk_Env_Fog;

	public UIPopupList pop_Texture_Res;

	private void OnEnable()
	{
		GlobalGraphic.LoadSettings();
		// UpdateGUI must follow the load; otherwise the next Update would copy the widgets' old
		// positions over the loaded values.
		UpdateGUI();
	}

	private void OnDisable()
	{
		SaveSettings();
	}

	private void Update()
	{
		// Each fraction is scaled by its maximum and raised to a floor. For example, a visibility
		// fraction of 0.2 gives 7000 m, which is lifted to 10000 m, so the low end of every slider
		// reads as its floor.
		float visibilityDistance = Mathf.Max(sld_Vis_Dist.sliderValue * 35000f, 10000f);
		float cloudVisDistance = Mathf.Max(sld_Cloud_Vis_Dist.sliderValue * 20000f, 5000f);
		float thermalVisDistance = Mathf.Max(sld_Thermal_Vis_Dist.sliderValue * 10000f, 5000f);
		float pilotFOV = Mathf.Max(sld_DefaultFOV.sliderValue * 80f, 20f);
		if (chk_Env_Fog.isChecked)
		{
			GlobalGraphic.EnvFog = 1;
		}
		else
		{
			GlobalGraphic.EnvFog = 0;
		}
		GlobalGraphic.VisibilityDistance = visibilityDistance;
		GlobalGraphic.CloudVisDistance = cloudVisDistance;
		GlobalGraphic.ThermalVisDistance = thermalVisDistance;
		GlobalGraphic.DefaultPilotFOV = pilotFOV;
		// The popup text must match these strings exactly; any other selection leaves
		// TextureResolution unchanged.
		switch (pop_Texture_Res.selection)
		{
		case "TEXTURE RES HIGH":
			GlobalGraphic.TextureResolution = 1;
			break;
		case "TEXTURE RES MED":
			GlobalGraphic.TextureResolution = 2;
			break;
		case "TEXTURE RES LOW":
			GlobalGraphic.TextureResolution = 3;
			break;
		}
		// Readouts convert metres to kilometres and to nautical miles at 0.539957 nm per km, so
		// 35000 m shows as 35.0 km / 18.9 nm.
		lbl_Vis_Dist.text = string.Format("{0: 0.0} km / {1: 0.0} nm", visibilityDistance / 1000f, visibilityDistance * 0.539957f / 1000f);
		lbl_Cloud_Vis_Dist.text = string.Format("{0: 0.0} km / {1: 0.0} nm", cloudVisDistance / 1000f, cloudVisDistance * 0.539957f / 1000f);
		lbl_Thermal_Vis_Dist.text = string.Format("{0: 0.0} km / {1: 0.0} nm", thermalVisDistance / 1000f, thermalVisDistance * 0.539957f / 1000f);
		lbl_DefaultFOV.text = string.Format("{0: 0} Degrees", pilotFOV);
	}

	private void UpdateGUI()
	{
		sld_Vis_Dist.sliderValue = GlobalGraphic.VisibilityDistance / 35000f;
		sld_Cloud_Vis_Dist.sliderValue = GlobalGraphic.CloudVisDistance / 20000f;
		sld_Thermal_Vis_Dist.sliderValue = GlobalGraphic.ThermalVisDistance / 10000f;
		sld_DefaultFOV.sliderValue = GlobalGraphic.DefaultPilotFOV / 80f;
		if (GlobalGraphic.EnvFog == 1)
		{
			chk_Env_Fog.isChecked = true;
		}
		else
		{
			chk_Env_Fog.isChecked = false;
		}
		// A value outside 1 to 3 leaves the popup on its current selection.
		switch (GlobalGraphic.TextureResolution)
		{
		case 1:
			pop_Texture_Res.selection = "TEXTURE RES HIGH";
			break;
		case 2:
			pop_Texture_Res.selection = "TEXTURE RES MED";
			break;
		case 3:
			pop_Texture_Res.selection = "TEXTURE RES LOW";
			break;
		}
	}

	public void LoadDefault()
	{
		GlobalGraphic.LoadDefault();
		UpdateGUI();
	}

	public void SaveSettings()
	{
		GlobalGraphic.SaveSettings();
	}
}
