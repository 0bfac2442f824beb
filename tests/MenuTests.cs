// The settings, locations and aircrafts scenes, run through the host as a user would.
using UnityEngine;
using Xunit;

public class MenuTests {
	const GameModeManager.GameMode Full = GameModeManager.GameMode.Full, Free = GameModeManager.GameMode.Free;

	// These scenes read the build's mode that intro's GameModeManager leaves in the statics; a test starting at one sets it before the first frame.
	static Game At(string scene, GameModeManager.GameMode mode) {
		Game game = new Game(scene);
		GlobalGeneric.gameMode = mode;
		return game;
	}

	[Fact]
	public void SettingsWidgetsSetTheGlobalsAndLabels() {
		using (Game game = new Game("settings")) {
			string screen = game.Run("wait 0.1", "slide sld_Vis_Dist 0.5", "pick pop_Texture_Res TEXTURE RES MED", "check chk_Env_Fog off", "show");
			// Half the slider gives 17500 m, printed as 17.5 km and 17.5 / 1.852 = 9.449 nm, shown
			// as 9.4.
			Assert.Contains("label lbl_Vis_Dist:  17.5 km /  9.4 nm", screen);
			Assert.Equal(17500f, GlobalGraphic.VisibilityDistance);
			Assert.Equal(2, GlobalGraphic.TextureResolution);
			Assert.Equal(0, GlobalGraphic.EnvFog);
			screen = game.Run("click btnInputs", "slide sld_Roll_Sense 0.25", "check chk_Roll_Invert on", "show");
			// Roll sense 0.25 with invert on reads back as -0.5, and switching to the inputs panel
			// hides the graphics widgets.
			Assert.Equal(-0.5f, GlobalInput.inputAilSense);
			Assert.DoesNotContain("sld_Vis_Dist", screen);
		}
	}

	[Fact]
	public void SettingsDefaultsResetOnlyThePanelShown() {
		using (Game game = new Game("settings")) {
			game.Run("wait 0.1", "slide sld_Vis_Dist 0.5", "click btnInputs", "slide sld_Roll_Sense 0.25", "click btnDefaults");
			// Defaults on the inputs panel resets only the inputs: aileron sense is back to 1
			// while the graphics slider still reads 0.50.
			Assert.Equal(1f, GlobalInput.inputAilSense);
			Assert.Contains("slider sld_Vis_Dist: 0.50", game.Run("click btnGraphics", "show"));
			string screen = game.Run("click btnDefaults", "show");
			// Defaults on the graphics panel then give 35.0 km, 35 / 1.852 = 18.9 nm, and a 60
			// degree field of view.
			Assert.Contains("label lbl_Vis_Dist:  35.0 km /  18.9 nm", screen);
			Assert.Contains("label lbl_DefaultFOV:  60 Degrees", screen);
		}
	}

	[Fact]
	public void SettingsSurviveLeavingTheSceneAndARestart() {
		using (Game game = new Game("intro", "keySkipSplash int 1")) {
			game.Run("wait 0.5", "tap tapSettings", "wait 0.2", "slide sld_DefaultFOV 0.5", "click btnInputs", "slide sld_Yaw_Sense 0.75");
			Assert.Contains("scene: intro", game.Run("click btnExit", "wait 0.5"));
			// Leaving to intro and coming back in the same host keeps the slider value.
			Assert.Contains("slider sld_DefaultFOV: 0.50", game.Run("tap tapSettings", "wait 0.2", "show"));
			// The in-memory globals are reset before the restart, so the values seen next can come
			// only from the prefs file that Quit saved.
			GlobalGraphic.LoadDefault();
			GlobalInput.LoadDefault();
			using (Game again = game.Restart("settings")) {
				// Half the FOV slider shows 40 degrees.
				Assert.Contains("label lbl_DefaultFOV:  40 Degrees", again.Run("wait 0.1", "show"));
				Assert.Contains("slider sld_Yaw_Sense: 0.75", again.Run("click btnInputs", "show"));
			}
		}
	}

	[Fact]
	public void LocationsPageFromFirstToLastOfflineAndBackToTheMenu() {
		using (Game game = At("locations", Full)) {
			string screen = game.Run("wait 0.1", "show");
			Assert.Contains("text title: Zeltweg, Austria", screen);
			Assert.DoesNotContain("btnBack", screen);
			// Offline and on the first location there is neither Back nor a pilots-online count.
			Assert.DoesNotContain("txtPilotsOnline", screen);
			game.Run("tap btnNext");
			// The sound is checked straight after the tap, before any wait.
			Assert.True(game.Find<AudioSource>("LocationsSelectManager").isPlaying);
			screen = game.Run("tap btnNext", "wait 0.1", "show");
			Assert.Contains("text title: Coast, California", screen);
			// Two Next taps reach the last location, which hides Next.
			Assert.DoesNotContain("btnNext", screen);
			// Two Back taps return to the first, which hides Back.
			Assert.DoesNotContain("btnBack", game.Run("tap btnBack", "tap btnBack", "wait 0.1", "show"));
			Assert.Contains("txtVersion", game.Run("tap btnMainMenu", "wait 0.5", "show"));
		}
	}

	[Fact]
	public void LocationsSelectStoresTheNameAndLoadsAircraftsAfterThreeSeconds() {
		using (Game game = At("locations", Full)) {
			// 2.5 s after Select is too soon and 3.1 s is enough; the second location's terrain
			// name is stored.
			Assert.DoesNotContain("scene: aircrafts", game.Run("tap btnNext", "tap btnSelect", "wait 2.5"));
			Assert.Contains("scene: aircrafts", game.Run("wait 0.6"));
			Assert.Equal("Terrain_Alps_Switzerland", PlayerPrefs.GetString(Utils.keyLocationName));
		}
	}

	[Fact]
	public void LocationsFreeBuildOffersTheFullVersionPastTheFirst() {
		using (Game game = At("locations", Free)) {
			Assert.Contains("text btnSelect", game.Run("wait 0.1", "show"));
			string screen = game.Run("tap btnNext", "wait 0.1", "show");
			Assert.Contains("text tapDownloadFullVersion", screen);
			// In the free build the second location swaps Select for the full-version offer.
			Assert.DoesNotContain("btnSelect", screen);
		}
	}

	[Fact]
	public void AircraftsPageToTheLastAndSelectMetric() {
		using (Game game = At("aircrafts", Full)) {
			string screen = game.Run("wait 0.1", "show");
			Assert.Contains("text btnSelectImperial", screen);
			Assert.DoesNotContain("btnSelectMetric", screen);
			// The first aircraft shows only the imperial select and no Back.
			Assert.DoesNotContain("btnBack", screen);
			screen = game.Run("tap btnNext", "tap btnNext", "wait 0.1", "show");
			Assert.Contains("text title: HQ-2512", screen);
			Assert.DoesNotContain("btnNext", screen);
			Assert.DoesNotContain("scene: main", game.Run("tap btnSelectMetric", "wait 0.8"));
			// The metric select loads main after more than 0.8 s and by 1.1 s; the offline prefab
			// path sits under Prefabs/Aircrafts while the network one is the bare name.
			Assert.Contains("scene: main", game.Run("wait 0.3"));
			Assert.Equal(GlobalGeneric.InstrumentType.Metric, GlobalGeneric.instrumentType);
			Assert.Equal("Prefabs/Aircrafts/glider_HQ2512_player", PlayerPrefs.GetString(Utils.keyPlayerPrefabPathOffline));
			Assert.Equal("glider_HQ2512_net", PlayerPrefs.GetString(Utils.keyPlayerPrefabPathNetwork));
		}
	}

	[Fact]
	public void AircraftsSelectImperialAtTheFirst() {
		using (Game game = At("aircrafts", Full)) {
			// Metric is set first, so Imperial afterwards can only come from the button.
			GlobalGeneric.instrumentType = GlobalGeneric.InstrumentType.Metric;
			Assert.Contains("scene: main", game.Run("wait 0.1", "tap btnSelectImperial", "wait 1.1"));
			Assert.Equal(GlobalGeneric.InstrumentType.Imperial, GlobalGeneric.instrumentType);
			Assert.Equal("Prefabs/Aircrafts/glider_ASK21_player", PlayerPrefs.GetString(Utils.keyPlayerPrefabPathOffline));
			Assert.Equal("glider_ASK21_net", PlayerPrefs.GetString(Utils.keyPlayerPrefabPathNetwork));
		}
	}

	[Fact]
	public void AircraftsFreeBuildOffersTheFullVersionPastTheFirstAndMainMenuGoesBack() {
		using (Game game = At("aircrafts", Free)) {
			string screen = game.Run("wait 0.1", "tap btnNext", "wait 0.1", "show");
			Assert.Contains("text tapDownloadFullVersion", screen);
			Assert.DoesNotContain("btnSelect", screen);
			// From aircrafts, the main-menu button goes back to locations, not to intro.
			Assert.Contains("scene: locations", game.Run("tap btnMainMenu", "wait 0.2"));
		}
	}
}
