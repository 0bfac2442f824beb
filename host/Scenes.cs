// The host's build settings: the scenes in build order and the prefabs under Resources.
using UnityEngine;

public static class Scenes {
	public static void Register() {
		Engine.RegisterScene("intro", IntroScene.Build);
		Engine.RegisterScene("settings", SettingsScene.Build);
		Engine.RegisterScene("locations", LocationsScene.Build);
		Engine.RegisterScene("aircrafts", AircraftsScene.Build);
		Engine.RegisterScene("main", MainScene.Build);
		Engine.RegisterScene("inventory", InventoryScene.Build);
		Engine.buildingAssets = true;
		try {
			Prefabs.Register();
			NetPrefabs.Register();
		} finally {
			Engine.buildingAssets = false;
		}
	}
}
