// The host's `aircrafts` scene, as the Unity scene holds it: one board per glider side by side, a black cover, and a UI camera that pages between them carrying the controls.
using UnityEngine;

public static class AircraftsScene {
	static readonly string[] titles = { "ASK 21", "DG-808S", "HQ-2512" };

	public static void Build() {
		// Camera positions: 0 to 2 the gliders, 3 a spare board no paging reaches, 4 the black cover.
		GameObject panel = Make.Obj("panel", null);
		Transform[] spots = new Transform[5];
		for (int i = 0; i < spots.Length; i++) spots[i] = Make.Obj("position" + i, panel, i * 20f, 0f, 0f).transform;
		for (int i = 0; i < titles.Length; i++) Make.Text("title", spots[i].gameObject, 0f, 2f, 0f, titles[i]);
		Make.Text("loading", spots[4].gameObject, 0f, 0f, 0f, "Loading...");

		CameraMover mover = Make.MenuCamera(0f, spots);

		GameObject manager = Make.Obj("AircraftSelectManager", null);
		AircraftSelectManager asm = manager.AddComponent<AircraftSelectManager>();
		Make.Sound(manager, "tap", 0.2f);
		asm.panel = panel;
		asm.camMover = mover;
		asm.aircraftPrefabPaths_Offline = new[] { "Aircrafts/glider_ASK21_player", "Aircrafts/glider_DG808S_player", "Aircrafts/glider_HQ2512_player" };
		asm.aircraftPrefabPaths_Network = new[] { "glider_ASK21_net", "glider_DG808S_net", "glider_HQ2512_net" };

		// The controls ride on the camera; the manager stays outside them, as selecting hides them.
		GameObject controls = Make.Obj("controls", mover.gameObject, 0f, 0f, 10f);
		asm.controls = controls;
		asm.btnBack = Make.Button("btnBack", controls, -5.5f, 0f, 0f, manager, "< Back");
		asm.btnNext = Make.Button("btnNext", controls, 5.5f, 0f, 0f, manager, "Next >");
		Make.Button("btnMainMenu", controls, -5.5f, 4f, 0f, manager, "Locations");
		GameObject select = Make.Obj("btnSelect", controls, 0f, -3.5f, 0f);
		asm.btnSelect = select;
		asm.btnSelectImperial = Make.Button("btnSelectImperial", select, -2f, 0f, 0f, manager, "Select (ft, kt)");
		asm.btnSelectMetric = Make.Button("btnSelectMetric", select, 2f, 0f, 0f, manager, "Select (m, km/h)");
		// The free build's stand-in for Select: the full version's store page.
		GameObject full = Make.Button("tapDownloadFullVersion", controls, 0f, -3.5f, 0f, null, "Get the full version").gameObject;
		full.AddComponent<promotionManager>();
		asm.btnFullVersion = full;
	}
}
