/*
 * Connects the control settings panel to the static GlobalInput sensitivities. Each sensitivity is
 * stored as a signed number: the slider sets its magnitude as the slider value times 2, and the
 * matching invert checkbox sets its sign. OnEnable loads the stored values and pushes them to the
 * widgets, Update rewrites GlobalInput from the widgets every frame, and OnDisable saves.
 * UpdateGUI is the reverse mapping: the magnitude goes back to the slider and a negative sign
 * becomes a checked box.
 */
using UnityEngine;

public class InputPanelController : MonoBehaviour
{
	public UISlider sld_Roll_Sense;

	public UISlider sld_Pitch_Sense;

	public UISlider sld_Yaw_Sense;

	public UISlider sld_Throttle_Sense;

	public UISlider sld_HeadYaw_Sense;

	public UISlider sld_HeadPitch_Sense;

	public UISlider sld_LookZoom_Sense;

	public UICheckbox chk_Roll_Invert;

	public UICheckbox chk_Pitch_Invert;

	public UICheckbox chk_Yaw_Invert;

	public UICheckbox chk_Throttle_Invert;

	public UICheckbox chk_HeadYaw_Invert;

	public UICheckbox chk_HeadPitch_Invert;

	private void OnEnable()
	{
		GlobalInput.LoadSettings();
		UpdateGUI();
	}

	private void OnDisable()
	{
		SaveSettings();
	}

	private void Update()
	{
		// Each slider value is doubled, so a slider at 0.75 gives a sensitivity of 1.5 before any
		// sign is applied.
		GlobalInput.inputAilSense = sld_Roll_Sense.sliderValue * 2f;
		GlobalInput.inputEleSense = sld_Pitch_Sense.sliderValue * 2f;
		GlobalInput.inputRudSense = sld_Yaw_Sense.sliderValue * 2f;
		GlobalInput.inputThrottleSense = sld_Throttle_Sense.sliderValue * 2f;
		GlobalInput.inputHeadPitchSense = sld_HeadPitch_Sense.sliderValue * 2f;
		GlobalInput.inputHeadYawSense = sld_HeadYaw_Sense.sliderValue * 2f;
		// Look zoom has no invert checkbox, so its value always stays non-negative here.
		GlobalInput.inputLookZoomSense = sld_LookZoom_Sense.sliderValue * 2f;
		// Abs strips any sign first, so the result depends only on the checkbox. With invert
		// checked, 1.5 becomes -1.5; unchecked, it stays 1.5.
		if (chk_Roll_Invert.isChecked)
		{
			GlobalInput.inputAilSense = -Mathf.Abs(GlobalInput.inputAilSense);
		}
		else
		{
			GlobalInput.inputAilSense = Mathf.Abs(GlobalInput.inputAilSense);
		}
		if (chk_Pitch_Invert.isChecked)
		{
			GlobalInput.inputEleSense = -Mathf.Abs(GlobalInput.inputEleSense);
		}
		else
		{
			GlobalInput.inputEleSense = Mathf.Abs(GlobalInput.inputEleSense);
		}
		if (chk_Yaw_Invert.isChecked)
		{
			GlobalInput.inputRudSense = -Mathf.Abs(GlobalInput.inputRudSense);
		}
		else
		{
			GlobalInput.inputRudSense = Mathf.Abs(GlobalInput.inputRudSense);
		}
		if (chk_Throttle_Invert.isChecked)
		{
			GlobalInput.inputThrottleSense = -Mathf.Abs(GlobalInput.inputThrottleSense);
		}
		else
		{
			GlobalInput.inputThrottleSense = Mathf.Abs(GlobalInput.inputThrottleSense);
		}
		if (chk_HeadYaw_Invert.isChecked)
		{
			GlobalInput.inputHeadPitchSense = -Mathf.Abs(GlobalInput.inputHeadPitchSense);
		}
		else
		{
			GlobalInput.inputHeadPitchSense = Mathf.Abs(GlobalInput.inputHeadPitchSense);
		}
		if (chk_HeadPitch_Invert.isChecked)
		{
			GlobalInput.inputHeadYawSense = -Mathf.Abs(GlobalInput.inputHeadYawSense);
		}
		else
		{
			GlobalInput.inputHeadYawSense = Mathf.Abs(GlobalInput.inputHeadYawSense);
		}
	}

	public void SaveSettings()
	{
		GlobalInput.SaveSettings();
	}

	public void UpdateGUI()
	{
		// Halving undoes the doubling in Update, and Abs drops the sign, which the checkboxes
		// below recover. For example, -1.5 becomes a slider value of 0.75 with invert checked.
		sld_Roll_Sense.sliderValue = Mathf.Abs(GlobalInput.inputAilSense / 2f);
		sld_Pitch_Sense.sliderValue = Mathf.Abs(GlobalInput.inputEleSense / 2f);
		sld_Yaw_Sense.sliderValue = Mathf.Abs(GlobalInput.inputRudSense / 2f);
		sld_Throttle_Sense.sliderValue = Mathf.Abs(GlobalInput.inputThrottleSense / 2f);
		sld_HeadPitch_Sense.sliderValue = Mathf.Abs(GlobalInput.inputHeadPitchSense / 2f);
		sld_HeadYaw_Sense.sliderValue = Mathf.Abs(GlobalInput.inputHeadYawSense / 2f);
		sld_LookZoom_Sense.sliderValue = Mathf.Abs(GlobalInput.inputLookZoomSense / 2f);
		// Zero counts as not inverted, so a zero sensitivity always shows an unchecked box.
		if (GlobalInput.inputAilSense >= 0f)
		{
			chk_Roll_Invert.isChecked = false;
		}
		else
		{
			chk_Roll_Invert.isChecked = true;
		}
		if (GlobalInput.inputEleSense >= 0f)
		{
			chk_Pitch_Invert.isChecked = false;
		}
		else
		{
			chk_Pitch_Invert.isChecked = true;
		}
		if (GlobalInput.inputRudSense >= 0f)
		{
			chk_Yaw_Invert.isChecked = false;
		}
		else
		{
			chk_Yaw_Invert.isChecked = true;
		}
		if (GlobalInput.inputThrottleSense >= 0f)
		{
			chk_Throttle_Invert.isChecked = false;
		}
		else
		{
			chk_Throttle_Invert.isChecked = true;
		}
		if (GlobalInput.inputHeadPitchSense >= 0f)
		{
			chk_HeadYaw_Invert.isChecked = false;
		}
		else
		{
			chk_HeadYaw_Invert.isChecked = true;
		}
		if (GlobalInput.inputHeadYawSense >= 0f)
		{
			chk_HeadPitch_Invert.isChecked = false;
		}
		else
		{
			chk_HeadPitch_Invert.isChecked = true;
		}
	}

	public void LoadDefault()
	{
		GlobalInput.LoadDefault();
		// Refreshing the widgets right after the reset stops the next Update from overwriting the
		// defaults with the old slider positions.
		UpdateGUI();
	}
}
