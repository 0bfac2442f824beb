// The host's `intro` scene, as the Unity scene holds it: splash, main menu, readme, promotion panel and the online name window, seen by one UI camera that moves between positions.
using UnityEngine;

public static class IntroScene {
	public static void Build() {
		GameObject modes = Make.Obj("GameModeManager", null);
		GameModeManager gmm = modes.AddComponent<GameModeManager>();
		gmm.devPlatform = GameModeManager.DevicePlatform.Android;
		gmm.GameVersion = "v1.5.7";

		// Camera positions: 0 splash, 1 main menu, 2 readme, 3 black cover, 4 name window.
		GameObject[] spots = new GameObject[5];
		for (int i = 0; i < spots.Length; i++) spots[i] = Make.Obj("position" + i, null, i * 20f, 0f, 0f);

		CameraMover mover = Make.MenuCamera(0f, System.Array.ConvertAll(spots, s => s.transform));

		// Splash: the background tap moves to the menu.
		GameObject splash = Make.Obj("splash", null);
		splashManager sm = splash.AddComponent<splashManager>();
		sm.camMover = mover;
		sm.returnMessage = Make.Text("returnMessage", spots[1], 0f, -3f, 0f, "");
		TouchReceiver bg = Make.Button("backGround", spots[0], 0f, 0f, 0f, splash);
		bg.GetComponent<BoxCollider>().size = new Vector3(13f, 10f, 0.1f);
		Make.Text("splashTitle", spots[0], 0f, 2f, -0.5f, "Gliding");

		// Main menu.
		GameObject menu = Make.Obj("menu", spots[1]);
		menuManager mm = menu.AddComponent<menuManager>();
		mm.camMover = mover;
		mm.lowResFont = Make.Font("lowRes");
		mm.hiResFont = Make.Font("hiRes");
		string[] names = { "tapFreeflight", "tapFlyOnline", "tapRaceOnline", "tapSettings", "tapReadme", "tapSupport", "tapFacebook", "tapRateMe", "tapQuit" };
		string[] labels = { "FREE FLIGHT", "FLY ONLINE", "RACE ONLINE", "SETTINGS", "README", "SUPPORT", "FACEBOOK", "RATE ME", "QUIT" };
		for (int i = 0; i < names.Length; i++) {
			TouchReceiver b = Make.Button(names[i], menu, -5f + (i % 5) * 2.5f, 3f - (i / 5) * 2f, 0f, menu, labels[i]);
			b.gameObject.AddComponent<PlayOnTap>();
			Make.Sound(b.gameObject, "tap", 0.2f);
		}
		mm.tapQuit = GameObject.Find("tapQuit");
		DisplayVersion version = menu.AddComponent<DisplayVersion>();
		version.txtVersionDisplay = Make.Text("txtVersion", menu, 5f, -4.5f, 0f, "");

		// The in-house ad opens the store of the platform.
		TouchReceiver ad = Make.Button("adBanner", menu, -5f, -2f, 0f, null, "AD");
		ad.gameObject.AddComponent<InternalAdsManager>();

		// Promotion panel: the full version's store page.
		GameObject promo = Make.Obj("promotion", menu, 2.5f, -2f, 0f);
		promotionManager pm = promo.AddComponent<promotionManager>();
		pm.camMover = mover;
		Make.Button("tapDownloadFullVersion", promo, 0f, 0f, 0f, promo, "GET FULL VERSION");
		Make.Button("tapBack", promo, 2.5f, 0f, 0f, promo, "BACK");

		// Objects shown only in their distribution and mode.
		Edition("freeEdition", menu, -2f, GameModeManager.GameMode.Free, "Free version");
		Edition("fullEdition", menu, -2f, GameModeManager.GameMode.Full, "Full version");

		// The menu's logo texture, applied for its distribution and mode.
		TextureManager tex = menu.AddComponent<TextureManager>();
		tex.material = Make.Mat("logo");
		tex.texture = Make.Tex("logoFull");
		tex.gameMode = GameModeManager.GameMode.Full;

		// Readme.
		GameObject readme = Make.Obj("readme", spots[2]);
		readme.AddComponent<readmeManager>().camMover = mover;
		Make.Text("readmeText", readme, 0f, 2f, 0f, "Tilt to steer, tap Ready to launch.");
		Make.Button("tapBack", readme, 5f, -4f, 0f, readme, "BACK");

		Make.Text("loading", spots[3], 0f, 0f, 0f, "Loading...");
	}

	static void Edition(string name, GameObject parent, float y, GameModeManager.GameMode mode, string text) {
		TextMesh label = Make.Text(name, parent, 0f, y - 2f, 0f, text);
		label.gameObject.AddComponent<GameObjectVersionManager>().gameMode = mode;
	}
}
