// The host's `main` scene (the flight), as the Unity scene holds it: the flight environment and its managers, the UI panels seen by an orthographic camera far below the world, the flight cameras, water, sun and FPS counter.
using UnityEngine;

/// <summary>
/// Builds the flight scene in one pass. The environment managers, camera manager and UI mover are
/// made first and handed to the panels built later, so the section order matters.
/// </summary>
public static class MainScene {
	public static void Build() {
		// Flight environment: game managers; the terrain is loaded under it.
		GameObject env = Make.Obj("FlightEnvironment", null);
		env.tag = "FlightEnvironment";
		// GameManager gets the local and network managers here, and later the UI mover, the
		// clearance UI and the in-flight panel.
		GameManager gm = env.AddComponent<GameManager>();
		gm.gameManagerLOCAL = env.AddComponent<GameManagerLOCAL>();
		gm.gameManagerNET = env.AddComponent<GameManagerNET>();
		TerrainLoader loader = env.AddComponent<TerrainLoader>();
		loader.gameManager = gm;
		loader.terrainPath = Terrains.Path;
		NaviText navi = env.AddComponent<NaviText>();
		FlightInstructor instructor = env.AddComponent<FlightInstructor>();
		instructor.naviText = navi;
		RobotManager robots = env.AddComponent<RobotManager>();
		env.AddComponent<RoomManagerNET>();
		PlatformSettings platform = env.AddComponent<PlatformSettings>();
		// Each manager object is tagged with its own name and parented to the environment, and
		// Resources.Load supplies its prefab.
		GameObject thermals = Make.Obj("ThermalManager", env);
		thermals.tag = "ThermalManager";
		thermals.AddComponent<ThermalManagerNET>().thermalPrefab = (GameObject)Resources.Load("thermal");
		GameObject winds = Make.Obj("WindManager", env);
		winds.tag = "WindManager";
		winds.AddComponent<WindManagerNET>().windObjectPrefab = (GameObject)Resources.Load("wind");
		GameObject competition = Make.Obj("CompetitionManager", env);
		competition.tag = "CompetitionManager";
		CompetitionManagerNET race = competition.AddComponent<CompetitionManagerNET>();
		// its RPCs go through the scene's PhotonView
		competition.AddComponent<PhotonView>().sceneViewID = 1;

		// Flight cameras, each following its mount on the glider: cockpit (main, on at start), outside, wing tip.
		GameObject cams = Make.Obj("CameraManager", null);
		cams.tag = "CamManager";
		CameraManager camManager = cams.AddComponent<CameraManager>();
		string[] views = { "cockpitCamera", "outsideCamera", "wingTipCamera" };
		camManager.cameraControllers = new CameraController[3];
		CameraZoomController[] zooms = new CameraZoomController[3];
		// Makes three cameras, all tagged MainCamera. Only the cockpit camera starts enabled with
		// its AudioListener on, since Unity expects one active listener. Camera i follows
		// CamMount(i+1) and CamPivot(i+1), the numbers the glider's mounts carry.
		for (int i = 0; i < 3; i++) {
			Camera cam = Make.Cam(views[i], cams, 0f, 0f, 0f, false, 5f);
			cam.tag = "MainCamera";
			cam.farClipPlane = 40000f;
			cam.enabled = i == 0;
			GameObject go = cam.gameObject;
			CameraMountScript mount = go.AddComponent<CameraMountScript>();
			mount.mountPointTag = "CamMount" + (i + 1);
			mount.pivotPointTag = "CamPivot" + (i + 1);
			camManager.cameraControllers[i] = go.AddComponent<CameraController>();
			zooms[i] = go.AddComponent<CameraZoomController>();
			zooms[i].childCamera = cam;
			go.AddComponent<cameraShaking>();
			go.AddComponent<GUILayer>();
			go.AddComponent<AudioListener>().enabled = i == 0;
			// Only the cockpit camera carries the FloatingOrigin.
			if (i == 0) go.AddComponent<FloatingOrigin>();
		}

		// UI, on layer 9 so the floating origin leaves it: camera positions 0 start, 1 in flight, 2 pause, 3 black cover.
		GameObject ui = Make.Obj("UI", null, 0f, -10000f, 0f);
		// The UI sits 10000 below the world origin, with its four positions 20 apart along x.
		ui.layer = 9;
		GameObject[] spots = new GameObject[4];
		for (int i = 0; i < spots.Length; i++) spots[i] = Make.Obj("uiPosition" + i, ui, i * 20f, 0f, 0f);
		CameraMover mover = Make.UICamera(ui, 0f, System.Array.ConvertAll(spots, s => s.transform));
		// Depth 10 makes the UI camera render after any camera of lower depth.
		mover.camera.depth = 10f;
		gm.cameraMover = mover;

		// Start panel: loading progress, take-off clearance (covers the panel until the glider is out), then a tap to start.
		GameObject start = Make.Obj("startPanel", spots[0]);
		GameStartPanelScript startScript = start.AddComponent<GameStartPanelScript>();
		startScript.flightInstructor = instructor;
		startScript.FlightEnvironmentObject = env;
		startScript.cameraManager = camManager;
		startScript.cameraMover = mover;
		startScript.naviText = navi;
		// A 13 by 10 collider lets a tap anywhere on the panel start the game.
		Make.Button("tapStart", start, 0f, 0f, 0f, start).GetComponent<BoxCollider>().size = new Vector3(13f, 10f, 0.1f);
		Make.Text("startText", start, 0f, 0f, -0.5f, "Tap the screen to start");
		Make.Text("loadingProgress", start, 0f, 2f, -2f, "").tag = "CounterText";
		GameObject clearance = Make.Obj("takeoffClearance", start, 0f, 0f, -1f);
		// A collider of the same size at z -1, nearer than the tap area, receives the taps while
		// the clearance object is shown.
		clearance.AddComponent<BoxCollider>().size = new Vector3(13f, 10f, 0.1f);
		Make.Text("clearanceText", clearance, 0f, 0.5f, -0.5f, "Waiting for take-off clearance...");
		gm.takeoffClearanceUI = clearance;
		gm.takeoffClearanceCounter = Make.Text("clearanceCounter", clearance, 0f, -0.5f, -0.5f, "");

		// In-flight panel: buttons, controls and the HUD.
		GameObject flight = Make.Obj("inFlightPanel", spots[1]);
		InFlightPanelScript panel = flight.AddComponent<InFlightPanelScript>();
		panel.FlightEnvironmentObject = env;
		panel.cameraMover = mover;
		panel.camManager = camManager;
		gm.UIInFlightPanel = flight;
		panel.ReadyForTakeoff = Make.Button("tapReadyForTakeoff", flight, 0f, 1.5f, -1f, flight, "<< READY >>").gameObject;
		panel.RaceStart = Make.Button("tapRaceStart", flight, 0f, 0f, -1f, competition, "START RACE").gameObject;
		panel.tapChat = Make.Button("tapChat", flight, -6f, 4.3f, -1f, null, "CHAT").gameObject;
		race.tapRaceStart = panel.RaceStart;
		instructor.ReadyForTakeoff = panel.ReadyForTakeoff;
		Make.Button("tapPause", flight, 6f, 4.3f, -1f, flight, "PAUSE");
		Make.Button("tapAuto", flight, 4.5f, 4.3f, -1f, flight, "AUTO");
		Make.Button("thermal", flight, -1.5f, -4.3f, -1f, thermals, "LIFTS");
		Make.Button("viewSwitch", flight, 6f, 3f, -1f, cams, "VIEW");
		Make.Button("center", flight, -3f, -4.3f, -1f, env, "CENTER");
		// Controls with no event target are told apart by tag instead. The two flap buttons share
		// one tag, and so do the two trim buttons.
		Make.Button("hook", flight, 0f, -4.3f, -1f, null, "HOOK").tag = "uiControlHook";
		Make.Button("gear", flight, 1.5f, -4.3f, -1f, null, "GEAR").tag = "uiControlGear";
		TouchReceiver brake = Make.Button("brake", flight, 3f, -4.3f, -1f, null, "BRAKE");
		brake.tag = "uiControlWheelBrake";
		// The brake is the only button here that reacts to holding, with tapHoldTime 5.
		brake.allowTapHold = true;
		brake.tapHoldTime = 5;
		Make.Button("flapsDn", flight, -6f, 1f, -1f, null, "FLAPS DN").tag = "uiControlFlaps";
		Make.Button("flapsUp", flight, -6f, -0.5f, -1f, null, "FLAPS UP").tag = "uiControlFlaps";
		Make.Button("eleTrimUp", flight, 6f, 1f, -1f, null, "TRIM UP").tag = "uiControlEleTrim";
		Make.Button("eleTrimDown", flight, 6f, -0.5f, -1f, null, "TRIM DN").tag = "uiControlEleTrim";
		Drag("rudder", flight, 0f, -3f, true, false).tag = "uiControlRudder";
		Drag("spoiler", flight, -6f, -3f, false, true).tag = "uiControlSpoiler";
		// Drag gives the pad its defaults, and the lines below override them: tap back on,
		// autoCenter on, a 9 by 5 collider, travel ±5 on both axes, and z moved from -1 to 0.
		TouchReceiver pad = Drag("zoomPanPad", flight, 0f, 0.5f, true, true);
		pad.tag = "uiZoomPanPad";
		pad.GetComponent<BoxCollider>().size = new Vector3(9f, 5f, 0.1f);
		pad.transform.localPosition = new Vector3(0f, 0.5f, 0f);
		pad.allowTap = true;
		pad.autoCenter = true;
		pad.touchEventTarget = cams;
		pad.travelLimitMax = new Vector2(5f, 5f);
		pad.travelLimitMin = new Vector2(-5f, -5f);
		TouchReceiverZoomPanExtension zoomPan = pad.gameObject.AddComponent<TouchReceiverZoomPanExtension>();
		zoomPan.touchInput = mover.GetComponent<TouchInput>();
		zoomPan.touchPanel = pad;
		// All three zoom controllers share one extension, which reads the UI camera's TouchInput.
		foreach (CameraZoomController z in zooms) z.touchReceiverExt = zoomPan;
		string[] hud = { "uiDisplayAS", "uiDisplayGNDspd", "uiDisplayASL", "uiDisplayAGL", "uiDisplayHDG", "uiDisplayVario", "uiDisplayGlideRatio", "uiDisplayFlapsAngle", "uiDisplayWind" };
		// Lays out nine readouts in rows of five, 2.5 apart from x -5, with the second row 0.6
		// lower. For example, i = 7 lands at x 0, y 3.0. Each text is tagged with its own name.
		for (int i = 0; i < hud.Length; i++) Make.Text(hud[i], flight, -5f + (i % 5) * 2.5f, 3.6f - (i / 5) * 0.6f, -1f, "").tag = hud[i];
		Make.Obj("WindArrow", flight, 4f, 3f, -1f).tag = "WindArrow";

		// Pause panel and the black cover.
		GameObject pause = Make.Obj("pausePanel", spots[2]);
		PausePanelScript pauseScript = pause.AddComponent<PausePanelScript>();
		pauseScript.FlightEnvironmentObject = env;
		pauseScript.cameraManager = camManager;
		pauseScript.cameraMover = mover;
		Make.Text("pausedText", pause, 0f, 3f, -0.5f, "Paused");
		Make.Button("tapResume", pause, 0f, 1f, -1f, pause, "RESUME");
		Make.Button("tapRestartGame", pause, 0f, -0.5f, -1f, pause, "RESTART");
		Make.Button("tapEndGame", pause, 0f, -2f, -1f, pause, "END GAME");
		gm.txtGamePauseNetworkTimeOut = Make.Text("networkTimeOut", pause, 0f, -3.5f, -0.5f, "");
		Make.Text("loading", spots[3], 0f, 0f, 0f, "Loading...");
		// The robot manager gets both panel scripts built above.
		robots.UI_inflightPanel = panel;
		robots.UI_pausePanel = pauseScript;

		// World dressing: water at sea level, the sun with its flare, the FPS counter.
		GameObject water = Make.Obj("Water", null);
		water.AddComponent<MeshRenderer>().material = Make.Mat("water");
		water.AddComponent<WaterFollowPlayer>();
		GameObject sun = Make.Obj("Sun", null, 0f, 10000f, 0f);
		// The sun stands 10000 up, turned 50 and 30 degrees, and PlatformSettings takes its Light.
		sun.transform.localEulerAngles = new Vector3(50f, 30f, 0f);
		platform.sunLight = sun.AddComponent<Light>();
		GameObject flare = Make.Obj("SunFlare", sun);
		flare.AddComponent<FlareRenderOnFog>().lensFlare = flare.AddComponent<LensFlare>();
		Make.Obj("FPSDisplay", null).AddComponent<FPSDisplayScript>();
	}

	/// <summary>A drag control: it follows the finger within its travel and reports its offset as output; released, it recentres.</summary>
	static TouchReceiver Drag(string name, GameObject parent, float x, float y, bool dragX, bool dragY) {
		// The pad shows no label; the other controls show their name upper-cased (for example
		// RUDDER), all at z -1.
		TouchReceiver tr = Make.Button(name, parent, x, y, -1f, null, name == "zoomPanPad" ? "" : name.ToUpper());
		tr.allowTap = false;
		tr.allowDrag = true;
		// Here only the rudder recentres. The spoiler's autoCenter is false, and the caller turns
		// on the pad's afterwards.
		tr.autoCenter = name == "rudder";
		tr.DragXAxisAllow = dragX;
		tr.DragYAxisAllow = dragY;
		return tr;
	}
}
