// The host's `settings` scene, as the Unity scene holds it: NGUI's graphics and input panels (sliders, checkboxes, labels, the texture popup) and the buttons that switch, reset and leave them.
using UnityEngine;

public static class SettingsScene {
	public static void Build() {
		// NGUI's camera; the widgets get clicks and values from the host's NGUI hand.
		Camera cam = Make.Cam("UICamera", null, 0f, 0f, -10f, true, 1f);
		cam.tag = "MainCamera";
		cam.gameObject.AddComponent<AudioListener>();

		GameObject root = Make.Obj("SettingPanel", null);
		SettingPanelController spc = root.AddComponent<SettingPanelController>();

		GameObject graphics = Make.Obj("panel_Graphics", root);
		GraphicPanelController gpc = graphics.AddComponent<GraphicPanelController>();
		gpc.sld_Vis_Dist = Slider("sld_Vis_Dist", graphics);
		gpc.sld_Cloud_Vis_Dist = Slider("sld_Cloud_Vis_Dist", graphics);
		gpc.sld_Thermal_Vis_Dist = Slider("sld_Thermal_Vis_Dist", graphics);
		gpc.sld_DefaultFOV = Slider("sld_DefaultFOV", graphics);
		gpc.lbl_Vis_Dist = Make.Obj("lbl_Vis_Dist", graphics).AddComponent<UILabel>();
		gpc.lbl_Cloud_Vis_Dist = Make.Obj("lbl_Cloud_Vis_Dist", graphics).AddComponent<UILabel>();
		gpc.lbl_Thermal_Vis_Dist = Make.Obj("lbl_Thermal_Vis_Dist", graphics).AddComponent<UILabel>();
		gpc.lbl_DefaultFOV = Make.Obj("lbl_DefaultFOV", graphics).AddComponent<UILabel>();
		gpc.chk_Env_Fog = Checkbox("chk_Env_Fog", graphics);
		gpc.pop_Texture_Res = Make.Obj("pop_Texture_Res", graphics).AddComponent<UIPopupList>();
		gpc.pop_Texture_Res.items.AddRange(new[] { "TEXTURE RES HIGH", "TEXTURE RES MED", "TEXTURE RES LOW" });
		spc.panel_Graphics_Controller = gpc;

		// The input panel waits hidden until its button shows it.
		GameObject inputs = Make.Obj("panel_Inputs", root);
		inputs.SetActive(false);
		InputPanelController ipc = inputs.AddComponent<InputPanelController>();
		ipc.sld_Roll_Sense = Slider("sld_Roll_Sense", inputs);
		ipc.sld_Pitch_Sense = Slider("sld_Pitch_Sense", inputs);
		ipc.sld_Yaw_Sense = Slider("sld_Yaw_Sense", inputs);
		ipc.sld_Throttle_Sense = Slider("sld_Throttle_Sense", inputs);
		ipc.sld_HeadYaw_Sense = Slider("sld_HeadYaw_Sense", inputs);
		ipc.sld_HeadPitch_Sense = Slider("sld_HeadPitch_Sense", inputs);
		ipc.sld_LookZoom_Sense = Slider("sld_LookZoom_Sense", inputs);
		ipc.chk_Roll_Invert = Checkbox("chk_Roll_Invert", inputs);
		ipc.chk_Pitch_Invert = Checkbox("chk_Pitch_Invert", inputs);
		ipc.chk_Yaw_Invert = Checkbox("chk_Yaw_Invert", inputs);
		ipc.chk_Throttle_Invert = Checkbox("chk_Throttle_Invert", inputs);
		ipc.chk_HeadYaw_Invert = Checkbox("chk_HeadYaw_Invert", inputs);
		ipc.chk_HeadPitch_Invert = Checkbox("chk_HeadPitch_Invert", inputs);
		spc.panel_Inputs_Controller = ipc;

		Button("btnInputs", root, "DisplayInputPanel");
		Button("btnGraphics", root, "DisplayGraphicPanel");
		Button("btnDefaults", root, "LoadDefaultSettings");
		Button("btnExit", root, "ExitScene");
	}

	static UISlider Slider(string name, GameObject panel) {
		return Make.Obj(name, panel).AddComponent<UISlider>();
	}

	static UICheckbox Checkbox(string name, GameObject panel) {
		return Make.Obj(name, panel).AddComponent<UICheckbox>();
	}

	/// <summary>An NGUI button: a click sends the function's message to the panel controller.</summary>
	static void Button(string name, GameObject controller, string function) {
		GameObject go = Make.Obj(name, controller);
		go.AddComponent<BoxCollider>();
		UIButtonMessage msg = go.AddComponent<UIButtonMessage>();
		msg.target = controller;
		msg.functionName = function;
	}
}
