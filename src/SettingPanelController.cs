/*
 * Switches the settings screen between the graphics and input panels by activating one and
 * deactivating the other, and routes the reset and exit actions. Deactivating a panel runs its
 * OnDisable, which saves that panel's settings.
 */
using UnityEngine;

public class SettingPanelController : MonoBehaviour
{
	public GraphicPanelController panel_Graphics_Controller;

	public InputPanelController panel_Inputs_Controller;

	private void Start()
	{
	}

	private void DisplayInputPanel()
	{
		panel_Graphics_Controller.gameObject.SetActive(false);
		panel_Inputs_Controller.gameObject.SetActive(true);
	}

	private void DisplayGraphicPanel()
	{
		panel_Graphics_Controller.gameObject.SetActive(true);
		panel_Inputs_Controller.gameObject.SetActive(false);
	}

	private void LoadDefaultSettings()
	{
		// Reset applies to whichever panel is visible; when the input panel is inactive, the
		// graphics panel is reset.
		if (panel_Inputs_Controller.gameObject.activeSelf)
		{
			panel_Inputs_Controller.LoadDefault();
		}
		else
		{
			panel_Graphics_Controller.LoadDefault();
		}
	}

	private void ExitScene()
	{
		// Both panels are saved explicitly, whether or not they are active, before the skip-splash
		// flag is set and the intro level loads.
		panel_Inputs_Controller.gameObject.BroadcastMessage("SaveSettings", SendMessageOptions.DontRequireReceiver);
		panel_Graphics_Controller.gameObject.BroadcastMessage("SaveSettings", SendMessageOptions.DontRequireReceiver);
		PlayerPrefs.SetInt(Utils.keySkipSplash, 1);
		Application.LoadLevel("intro");
	}
}
