// The intro scene and its main menu, run through the host as a user would.
using UnityEngine;
using Xunit;

/// <summary>
/// Each test owns a Game in a using block, so its host is quit and its temporary prefs file deleted
/// even when an assertion throws.
/// </summary>
public class IntroTests {
	[Fact]
	public void BackgroundTapMovesToTheMenuAndShowsTheVersion() {
		using (Game game = new Game("intro")) {
			Assert.Contains("splashTitle", game.Show());
			// Run returns only what was printed during its own commands, so this screen holds none
			// of the splash text from the earlier Show; the 1.5 s wait lets the move to the menu
			// finish before show.
			string screen = game.Run("tap backGround", "wait 1.5", "show");
			Assert.Contains("text txtVersion: v1.5.7", screen);
			Assert.Contains("text fullEdition: Full version", screen);
			Assert.DoesNotContain("freeEdition", screen);
			Assert.DoesNotContain("splashTitle", screen);
		}
	}

	[Fact]
	public void FullAndroidBuildStoresTheFullStoreLinks() {
		using (Game game = new Game("intro")) {
			// One short wait lets a frame run, so the start-up code has written the mode and store
			// links into PlayerPrefs before they are read.
			game.Run("wait 0.1");
			Assert.Equal(0, PlayerPrefs.GetInt(Utils.keyDemoMode));
			Assert.Equal(Utils.AND_FULL_AppStoreURL, PlayerPrefs.GetString(Utils.keyAppStoreURL));
			Assert.Equal(Utils.AND_FULL_AppStoreURL, PlayerPrefs.GetString(Utils.keyAppStoreURL_Full));
		}
	}

	[Fact]
	public void FreeAndroidBuildStoresTheFreeLinkAndDemoMode() {
		// No Game here: the scene is a single GameModeManager set to Free on Android, registered,
		// loaded and run for one frame of Phone.FrameTime.
		Engine.Reset();
		Engine.RegisterScene("free", () => {
			GameModeManager gmm = new GameObject("GameModeManager").AddComponent<GameModeManager>();
			gmm.gameMode = GameModeManager.GameMode.Free;
			gmm.devPlatform = GameModeManager.DevicePlatform.Android;
		});
		Engine.LoadScene("free");
		Engine.Frame(Phone.FrameTime);
		Assert.Equal(1, PlayerPrefs.GetInt(Utils.keyDemoMode));
		Assert.Equal(Utils.AND_FREE_AppStoreURL, PlayerPrefs.GetString(Utils.keyAppStoreURL));
		// Even the free build stores the full link beside its own.
		Assert.Equal(Utils.AND_FULL_AppStoreURL, PlayerPrefs.GetString(Utils.keyAppStoreURL_Full));
	}

	[Fact]
	public void SkipFlagIsUsedOnceAndReturnMessageHidesAfterFiveSeconds() {
		using (Game game = new Game("intro", "keySkipSplash int 1", "keyReturnMessage string Bye")) {
			string screen = game.Run("wait 0.5", "show");
			Assert.Contains("text returnMessage: Bye", screen);
			// Both keys are deleted once read, so they act only on this start.
			Assert.False(PlayerPrefs.HasKey(Utils.keySkipSplash));
			Assert.False(PlayerPrefs.HasKey(Utils.keyReturnMessage));
			// Five more seconds, 5.5 s in all, is past the message's lifetime, so not even its
			// name appears.
			Assert.DoesNotContain("returnMessage", game.Run("wait 5", "show"));
		}
	}

	[Fact]
	public void MenuButtonsOpenTheirAddresses() {
		using (Game game = new Game("intro", "keySkipSplash int 1")) {
			// All five taps run in one Run, so printed holds every open line; their order is not
			// checked.
			string printed = game.Run("wait 0.5", "tap tapRateMe", "tap tapSupport", "tap tapFacebook", "tap adBanner", "tap tapDownloadFullVersion");
			Assert.Contains("open: " + Utils.AND_FULL_AppStoreURL, printed);
			Assert.Contains("open: http://flightsim.example/customer-support/", printed);
			Assert.Contains("open: https://social.example/page", printed);
			Assert.Contains("open: https://play.google.com/", printed);
		}
	}

	[Fact]
	public void ReadmeOpensAndBackReturns() {
		using (Game game = new Game("intro", "keySkipSplash int 1")) {
			Assert.Contains("readmeText", game.Run("wait 0.5", "tap tapReadme", "wait 0.2", "show"));
			Assert.Contains("txtVersion", game.Run("tap tapBack", "wait 0.2", "show"));
		}
	}

	[Fact]
	public void FreeflightLoadsLocationsOfflineAfterOneSecond() {
		using (Game game = new Game("intro", "keySkipSplash int 1", "keyPlayOnline int 1")) {
			string printed = game.Run("wait 0.5", "tap tapFreeflight", "wait 0.5");
			Assert.DoesNotContain("scene: locations", printed);
			// The check at 0.5 s after the tap sees no load; 0.7 s more makes 1.2 s, past the
			// one-second delay, so the scene has changed.
			Assert.Contains("scene: locations", game.Run("wait 0.7"));
			// The prefs began with keyPlayOnline at 1, so this 0 shows that Freeflight writes it.
			Assert.Equal(0, PlayerPrefs.GetInt(Utils.keyPlayOnline));
			Assert.Equal(0, PlayerPrefs.GetInt(Utils.keyRequestInstructor));
			Assert.Equal(0, PlayerPrefs.GetInt(Utils.keyCompetitionMode));
		}
	}

	[Fact]
	public void OnlineNameWindowConnectsWithTheTypedNameAndKeepsIt() {
		using (Game game = new Game("intro", "keySkipSplash int 1")) {
			string screen = game.Run("wait 0.5", "tap tapRaceOnline", "wait 0.2", "show");
			Assert.Contains("\"Enter Your Name\"", screen);
			// With no stored name the window offers the default in quotes.
			Assert.Contains("\"Guest\"", screen);
			Assert.Contains("scene: locations", game.Run("type Amelia Earhart", "button Connect", "wait 1.5"));
			// Of the fifteen characters typed, only the first eight are kept.
			Assert.Equal("Amelia E", PlayerPrefs.GetString(Utils.keyPlayerName));
			Assert.Equal(1, PlayerPrefs.GetInt(Utils.keyPlayOnline));
			Assert.Equal(1, PlayerPrefs.GetInt(Utils.keyCompetitionMode));
		}
	}

	[Fact]
	public void AbortClosesTheNameWindow() {
		using (Game game = new Game("intro", "keySkipSplash int 1", "keyPlayerName string Kim")) {
			// A stored name is offered in place of the default.
			Assert.Contains("\"Kim\"", game.Run("wait 0.5", "tap tapFlyOnline", "wait 0.2", "show"));
			string screen = game.Run("button Abort", "wait 0.2", "show");
			Assert.DoesNotContain("Enter Your Name", screen);
			Assert.Contains("txtVersion", screen);
		}
	}

	[Fact]
	public void QuitEndsTheGame() {
		using (Game game = new Game("intro", "keySkipSplash int 1")) {
			game.Run("wait 0.5", "tap tapQuit");
			// The phone's quit flag is set, so Dispose skips its own Quit.
			Assert.True(game.phone.quit);
		}
	}
}
