// The host's `locations` scene, as the Unity scene holds it: one board per location side by side, a UI camera that pages between them carrying the controls, and the pilots-online text.
using UnityEngine;

public static class LocationsScene {
	// Index 0 is no location: its spot is the cover the camera moves to once one is selected.
	static readonly string[] names = { "Terrain_Intro", "Terrain_Zeltweg_Austria", "Terrain_Alps_Switzerland", "Terrain_Coast_California" };
	static readonly string[] titles = { "Loading...", "Zeltweg, Austria", "Alps, Switzerland", "Coast, California" };

	public static void Build() {
		// The boards; each one's spot is a camera position.
		GameObject panel = Make.Obj("panel", null);
		Transform[] spots = new Transform[names.Length];
		for (int i = 0; i < names.Length; i++) {
			spots[i] = Make.Obj("position" + i, panel, i * 20f, 0f, 0f).transform;
			Make.Text("title", spots[i].gameObject, 0f, 2f, 0f, titles[i]);
		}

		// The camera starts at the first location, where the manager's paging starts too.
		CameraMover mover = Make.MenuCamera(20f, spots);
		mover.currentIndex = 1;

		GameObject manager = Make.Obj("LocationsSelectManager", null);
		LocationsSelectManager lsm = manager.AddComponent<LocationsSelectManager>();
		Make.Sound(manager, "tap", 0.2f);
		lsm.panel = panel;
		lsm.camMover = mover;
		lsm.locationNames = names;
		lsm.position = 1;

		// The controls ride on the camera, 10 units ahead of it; the manager stays outside them, as selecting hides them.
		GameObject controls = Make.Obj("controls", mover.gameObject, 0f, 0f, 10f);
		lsm.controls = controls;
		lsm.btnBack = Make.Button("btnBack", controls, -5.5f, 0f, 0f, manager, "< Back");
		lsm.btnNext = Make.Button("btnNext", controls, 5.5f, 0f, 0f, manager, "Next >");
		lsm.btnSelect = Make.Button("btnSelect", controls, 0f, -3.5f, 0f, manager, "Select");
		Make.Button("btnMainMenu", controls, -5.5f, 4f, 0f, manager, "Main menu");
		// The free build's stand-in for Select: the full version's store page.
		GameObject full = Make.Button("tapDownloadFullVersion", controls, 0f, -3.5f, 0f, null, "Get the full version").gameObject;
		full.AddComponent<promotionManager>();
		lsm.btnFullVersion = full;

		GameObject stats = Make.Obj("NetworkStats", controls, 3f, 4f, 0f);
		NetworkStats ns = stats.AddComponent<NetworkStats>();
		ns.textDisplay = Make.Text("txtPilotsOnline", stats, 0f, 0f, 0f, "Counting pilots...");
		lsm.netStats = ns;
	}
}
