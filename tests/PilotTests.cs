// The flight scene `main` offline: cameras and graphics, pause, autopilot, thermals, instructor and robot, through the host as a user would.
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static Game;

public class PilotTests {
	// The flight scene with wind from the west (seed 4), the glider out and, if asked, the start panel tapped.
	static Game Start(bool tap, params string[] prefs) {
		// The caller's preferences come first, and the location and aircraft preferences are
		// appended after them, so every test flies the ASK21 at Zeltweg.
		List<string> all = new List<string>(prefs) { "keyLocationName string Terrain_Zeltweg_Austria", "keyPlayerPrefabPathOffline string Prefabs/Aircrafts/glider_ASK21_player" };
		Game g = new Game("main", all.ToArray());
		// The seed is set after the scene is created but before the six-second wait, so any random
		// draws made during those frames follow the same sequence on each run.
		Random.seed = 4;
		g.Run("wait 6", "tilt 0 0 -1");
		// The instructor and robot tests pass false, because their preferences change what the
		// start tap begins.
		if (tap) g.Run("tap tapStart", "wait 0.2");
		return g;
	}

	static Transform Tagged(string tag) {
		// If no object has the tag, .transform is read on null and throws, so the calling test
		// fails there.
		return GameObject.FindGameObjectWithTag(tag).transform;
	}

	static Camera Cam(string name) {
		return GameObject.Find(name).camera;
	}

	// Test-only move: the glider at a height above the ground there, flying level at a speed towards a heading.
	static void Place(Vector3 at, float agl, float heading, float speed) {
		RaycastHit hit;
		// The ray starts 5000 m above the point and reaches 10000 m down, and hits only layer 8
		// colliders. Used this way, the ground below can lie up to 5000 m above or below the given
		// point.
		Physics.Raycast(at + Vector3.up * 5000f, Vector3.down, out hit, 10000f, 1 << 8);
		Player.transform.position = hit.point + Vector3.up * agl;
		// The heading is a yaw about the up axis. For example, 90 makes forward point along +x, so
		// the velocity on the next line is (speed, 0, 0).
		Player.transform.rotation = Quaternion.Euler(0f, heading, 0f);
		Player.rigidbody.velocity = Player.transform.forward * speed;
		// Clearing the spin stops earlier rotation from carrying over into the new pose.
		Player.rigidbody.angularVelocity = Vector3.zero;
	}

	// The instructor's text on screen, or null.
	static string Said(string screen) {
		// The pattern matches the first GUI element at x 512, y 384 with width 512, and captures
		// its quoted text.
		Match m = Regex.Match(screen, @"x:512\.00, y:384\.00, width:512[^""]*""([^""]*)""");
		return m.Success ? m.Groups[1].Value : null;
	}

	[Fact]
	public void ViewSwitchCyclesBackToTheCockpitAndTheCamerasFollowTheirMounts() {
		using (Game g = Start(true)) {
			string[] views = { "outsideCamera", "wingTipCamera", "cockpitCamera" };
			// The cockpit camera is active at the start, so three taps visit outside, wing tip and
			// back to cockpit. At each step exactly one camera and its AudioListener must be
			// enabled.
			foreach (string view in views) {
				g.Run("tap viewSwitch", "wait 0.1");
				foreach (string other in views) Assert.Equal(other == view, Cam(other).enabled && Cam(other).GetComponent<AudioListener>().enabled);
			}
			g.Run("tap tapReadyForTakeoff", "wait 4");
			for (int i = 1; i <= 3; i++) {
				Transform mount = Tagged("CamMount" + i);
				// The index (i + 1) % 3 pairs mount 1 with cockpitCamera, mount 2 with
				// outsideCamera and mount 3 with wingTipCamera. The check runs 4 s into the winch
				// launch, so each camera has to follow its mount while the glider moves.
				Assert.InRange(Vector3.Distance(Cam(views[(i + 1) % 3]).transform.position, mount.position), 0f, 1f);
			}
		}
	}

	[Fact]
	public void PadDragTurnsTwoFingersZoomWithin10To70DegreesATapRecentres() {
		using (Game g = Start(true)) {
			Transform pivot = Tagged("CamPivot1");
			Camera cam = Cam("cockpitCamera");
			Assert.Equal(60f, cam.fieldOfView);
			g.Run("press zoomPanPad", "move 40 0", "move 40 0", "wait 0.5", "release");
			// A one-finger drag of 80 px must yaw the pivot somewhere between 10 and 90 degrees.
			Assert.InRange(pivot.localEulerAngles.y, 10f, 90f);
			Assert.InRange(Quaternion.Angle(cam.transform.rotation, pivot.rotation), 0f, 1f);

			// Pressing twice puts down a second finger. Spreading the fingers by 900 px drives the
			// field of view down to its 10-degree floor, and the pivot scale to 0.35.
			g.Run("press zoomPanPad", "press zoomPanPad", "move 300 0", "move 300 0", "move 300 0", "wait 0.5");
			Assert.Equal(10f, cam.fieldOfView);
			Assert.Equal(0.35f, pivot.localScale.x, 3);
			// Closing the fingers by 900 px reaches the 70-degree ceiling, and the outside camera
			// takes the same value.
			g.Run("move -450 0", "move -450 0", "wait 0.5");
			Assert.Equal(70f, cam.fieldOfView);
			Assert.Equal(70f, Cam("outsideCamera").fieldOfView);
			// After release, a single tap restores all three defaults: a 60-degree view, zero yaw
			// and a scale of 0.5.
			g.Run("release", "tap zoomPanPad", "wait 0.1");
			Assert.Equal(60f, cam.fieldOfView);
			Assert.Equal(0f, pivot.localEulerAngles.y);
			Assert.Equal(0.5f, pivot.localScale.x);
			// Looking up stops at 15 degrees, however far the pad is dragged.
			g.Run("press zoomPanPad", "move 0 40", "move 0 40", "wait 0.5", "release", "press zoomPanPad", "move 0 40", "move 0 40", "wait 0.5", "release");
			// Unity reports Euler angles in the range 0 to 360, so a pitch of -15 degrees reads as
			// 345.
			Assert.Equal(345f, pivot.localEulerAngles.x, 3);
		}
	}

	[Fact]
	public void ShakingNeedsThePreferenceTheFpsCounterShowsInTheNextSceneToo() {
		// Each value gets its own Game, so the preference is read fresh at scene start.
		foreach (bool on in new[] { false, true }) {
			using (Game g = Start(true, "CameraShakingEffect int " + (on ? 1 : 0))) {
				// The label at x 450, y 5 must read 59, 60 or 61.
				string fps = @"gui Label \(x:450\.00, y:5\.00[^""]*""(59|60|61)""";
				Assert.Matches(fps, g.Show());
				// No script of the game calls it: the test stands in for the caller.
				Tagged("CamManager").GetComponent<CameraManager>().ShakeCameraInOneSecond(0.05f);
				// One frame after the call, every view's rect is offset by -0.05 only when shaking
				// is enabled.
				g.phone.Frame();
				foreach (string view in new[] { "cockpitCamera", "outsideCamera", "wingTipCamera" })
					Assert.Equal(on ? -0.05f : 0f, Cam(view).rect.x, 4);
				// By the following frame the offset is gone again.
				g.phone.Frame();
				Assert.Equal(0f, Cam("cockpitCamera").rect.x);
				g.Run("tap tapPause", "wait 0.5", "tap tapEndGame");
				// The loop covers 24 × 0.5 s, about 12 s on the intro, and the counter label must
				// be present each time.
				for (int i = 0; i < 24; i++) Assert.Matches(fps, g.Run("wait 0.5", "show"));
			}
		}
	}

	[Fact]
	public void FarOutTheWorldShiftsBackTheWaterFollowsTheFlareShowsInFog() {
		using (Game g = Start(true)) {
			Transform home = Tagged("wpHome");
			float x = home.position.x;
			// Puts the glider 3000 m east of its position, flying east at 30 m/s.
			Place(Player.transform.position + new Vector3(3000f, 0f, 0f), 300f, 90f, 30f);
			g.Run("wait 0.1");
			// Within 0.1 s the camera is back near the origin, and the home way point has moved by
			// about -3000 m in x.
			Assert.InRange(Cam("cockpitCamera").transform.position.magnitude, 0f, 100f);
			Assert.InRange(home.position.x - x, -3100f, -2900f);
			Assert.Equal(-10000f, GameObject.Find("UI").transform.position.y);
			Transform water = GameObject.Find("Water").transform;
			// The water is compared only in the horizontal plane. Its height must match the
			// SeaLevel marker instead.
			Assert.InRange(Vector3.Distance(new Vector3(water.position.x, 0f, water.position.z), Vector3.zero), 0f, 200f);
			Assert.Equal(Tagged("SeaLevel").position.y, water.position.y, 1);
			Assert.True(GameObject.Find("SunFlare").GetComponent<LensFlare>().enabled);
		}
	}

	[Fact]
	public void GraphicsFollowTheSettings() {
		using (Game g = Start(true, "TextureResolution int 2", "VisibilityDistance float 16000", "CloudVisDistance float 15000", "DefaultPilotFOV float 50", "EnvFog int 0")) {
			g.Run("wait 1");
			Assert.Equal("runwayHalf", GameObject.Find("runway").renderer.sharedMaterial.name);
			Assert.False(GameObject.Find("treesFull"));
			Assert.True(GameObject.Find("treesLow"));
			Assert.Equal("ground_half", Object.FindObjectsOfType<TextureResManager>()[0].materials[0].mainTexture.name);
			Assert.False(GameObject.Find("SunFlare").GetComponent<LensFlare>().enabled);
			Assert.Equal(50f, Cam("cockpitCamera").fieldOfView);

			// Clouds face the glider, hidden past 15 km; tiles take LOD2 within 8 km, LOD3 within 16 km, hidden past it.
			Place(Tagged("wpHome").position + new Vector3(-15000f, 0f, 0f), 500f, 90f, 30f);
			// The wait gives the billboards and terrain tiles time to react to the new position.
			g.Run("wait 1.2");
			foreach (CloudBillboard c in Object.FindObjectsOfType<CloudBillboard>()) {
				float d = Vector3.Distance(c.transform.position, Player.transform.position);
				// The 15000 m limit matches the CloudVisDistance setting.
				Assert.Equal(d <= 15000f, c.renderer.enabled);
				Assert.InRange(Vector3.Angle(c.transform.forward, Player.transform.position - c.transform.position), 0f, 1f);
			}
			foreach (LODTerrain t in Object.FindObjectsOfType<LODTerrain>()) {
				float d = Vector3.Distance(t.transform.position, Player.transform.position);
				Assert.Equal(d <= 16000f, t.renderer.enabled);
				// The 16000 m limit matches VisibilityDistance, with the LOD2/LOD3 split at half
				// of it. For example, a tile 10 km away must use the _LOD3 texture.
				if (d <= 16000f) Assert.Equal(t.name + (d <= 8000f ? "_LOD2" : "_LOD3"), t.renderer.material.GetTexture("_MainTex").name);
			}
		}
	}

	[Fact]
	public void PauseFreezesMutesAndStopsTheTextResumeKeepsTheVelocity() {
		using (Game g = Start(true)) {
			Place(Player.transform.position, 300f, 270f, 30f);
			// The calibration text is on screen before the pause, so its removal can be checked
			// afterwards.
			Assert.Equal("Controls Calibrated", Said(g.Show()));
			g.Run("press tapPause");
			// The velocity is read while the pause button is held, before release, to compare with
			// the value after resuming.
			Vector3 v = Player.rigidbody.velocity;
			g.Run("release", "wait 0.1");
			Vector3 at = Player.transform.position;
			string screen = g.Run("wait 2", "show");
			Assert.Contains("text tapResume: RESUME", screen);
			Assert.Null(Said(screen));
			// The position must stay exactly unchanged through the 2 s pause.
			Assert.Equal(at, Player.transform.position);
			AudioWillPause[] sounds = Player.GetComponentsInChildren<AudioWillPause>();
			Assert.All(sounds, a => Assert.True(a.audio.mute));
			g.Run("tap tapResume");
			Assert.InRange((Player.rigidbody.velocity - v).magnitude, 0f, 0.5f);
			Assert.All(sounds, a => Assert.False(a.audio.mute));
		}
	}

	[Fact]
	public void RestartPutsTheGliderOnAFreeSpotOnTheGroundGearDownForANewLaunch() {
		using (Game g = Start(true)) {
			// The gear goes up before the restart, so the asserts below show that the restart
			// lowers it.
			g.Run("tap gear", "wait 0.5");
			Place(Player.transform.position + new Vector3(-2000f, 0f, 0f), 200f, 270f, 30f);
			Transform spot = GameObject.Find("spawnSpot_W1").transform;
			// The spawn spot is raised 5 m. The glider must still land at the spot's original
			// height, which puts it on the ground below the spot rather than at the spot itself.
			spot.position += Vector3.up * 5f;
			Assert.Contains("Tap the screen to start", g.Run("tap tapPause", "wait 0.1", "tap tapRestartGame", "wait 6.2", "show"));
			Assert.InRange(Vector3.Distance(Player.transform.position, spot.position - Vector3.up * 5f), 0f, 0.05f);
			Assert.InRange(Player.rigidbody.velocity.magnitude, 0f, 0.5f);
			Assert.True(Of<ControlStickAnimationMixing>().gearDown);
			Assert.True(Of<SimAircraft>().gearDown);
			// After the restart the glider must be hooked to winch W1 again.
			Assert.Same(Player.rigidbody, GameObject.Find("winch_W1").GetComponent<SimWinchLaunch>().glider);
			Assert.Contains("<< READY >>", g.Run("tap tapStart", "wait 0.2", "show"));
			g.Run("tap tapReadyForTakeoff", "wait 4");
			Assert.InRange(Player.rigidbody.velocity.magnitude, 3f, 40f);
		}
	}

	[Fact]
	public void SuspendPausesLikeATapAndEndGameGoesToTheIntroWithoutTheSplash() {
		using (Game g = Start(true)) {
			// Two suspends in a row give a single "Game Pause": a suspend while already paused
			// does not pause again.
			string printed = g.Run("suspend", "wait 0.1", "suspend", "show");
			Assert.Single(Regex.Matches(printed, "Game Pause"));
			Assert.Contains("text tapEndGame: END GAME", printed);
			printed = g.Run("tap tapEndGame", "wait 1.2", "show");
			Assert.Contains("scene: intro", printed);
			Assert.DoesNotContain("splashTitle", printed);
		}
	}

	[Fact]
	public void AutopilotHoldsAtLeast15MsAndLevelsTheWingsAtTheSpeedItHad() {
		using (Game g = Start(true)) {
			SimAircraft ac = Of<SimAircraft>();
			g.Run("tap tapAuto", "wait 0.2");
			// At rest the cruise speed is held at 15 m/s, not at the glider's near-zero speed.
			Assert.Equal(15f, Of<SimAutoPilot>().cruiseSpeed);
			// At rest the elevator input is what the pitch error gives at 1 m/s, not at a speed near zero.
			Assert.InRange(Of<SimAircraftControl>().inputEle, -6.5f, 6.5f);
			g.Run("tap tapAuto");
			Place(Player.transform.position, 600f, 270f, 28f);
			// A 30-degree bank about the forward axis, which the autopilot must level out.
			Player.transform.rotation = Quaternion.Euler(0f, 270f, 30f);
			g.Run("wait 0.2");
			float speed = ac.fwdAirspeed;
			Assert.Equal("Auto Pilot ON", Said(g.Run("tap tapAuto", "show")));
			// Engaged in flight, the autopilot takes the current airspeed, within 1 m/s, as its
			// cruise speed.
			Assert.InRange(Of<SimAutoPilot>().cruiseSpeed, speed - 1f, speed + 1f);
			g.Run("wait 8");
			Assert.InRange(ac.bankAngle, -5f, 5f);
			Assert.InRange(ac.fwdAirspeed, speed - 3f, speed + 3f);
			Assert.Equal("Auto Pilot OFF", Said(g.Run("tap tapAuto", "show")));
			// Switching off gives control back to the pilot's inputs.
			Assert.True(Of<SimAircraftControl>().enablePilotInput);
		}
	}

	[Fact]
	public void LiftsShowsTheThermalsForTenSeconds() {
		using (Game g = Start(true)) {
			Renderer[] thermals = System.Array.ConvertAll(Object.FindObjectsOfType<SimThermal>(), t => t.renderer);
			Assert.Equal(40, thermals.Length);
			Assert.All(thermals, r => Assert.False(r.enabled));
			// The thermals are visible at 9.5 s and hidden again by 10.1 s.
			g.Run("tap thermal", "wait 9.5");
			Assert.All(thermals, r => Assert.True(r.enabled));
			g.Run("wait 0.6");
			Assert.All(thermals, r => Assert.False(r.enabled));
		}
	}

	[Fact]
	public void TheLessonPlaysItsTextsThenReadyAndTheTowAndReleaseTextsFollow() {
		using (Game g = Start(false, "keyRequestInstructor int 1")) {
			// Test-only: texts 25 times faster, so the 15 minute lesson takes 37 s.
			GameObject.Find("FlightEnvironment").GetComponent<NaviText>().delayFactor = 2f;
			g.Run("tap tapStart");
			List<string> said = new List<string>();
			string screen = "";
			// At most 500 × 0.1 s, so 50 s, is spent waiting for the READY prompt.
			for (int i = 0; i < 500 && !screen.Contains("<< READY >>"); i++) {
				string text = Said(screen = g.Run("wait 0.1", "show"));
				// Frames without text and repeats of the last text are skipped, so said holds each
				// distinct text once, in order.
				if (text != null && (said.Count == 0 || said[said.Count - 1] != text)) said.Add(text);
			}
			Assert.Equal("Welcome to Zeltweg, Austria!", said[1]);
			// 18 texts, then the prompt: at this speed the calibration text's delay pushes the short "Alright, let's take-off." past it.
			Assert.Equal(20, said.Count);
			Assert.Equal("The 'CENTER' button will re-center the accelerometer controls.", said[18]);
			Assert.Equal("When you are ready for take-off, tap on '<<READY>>'", said[19]);
			// The lesson does not clear the instructor preference.
			Assert.Equal(1, PlayerPrefs.GetInt("keyRequestInstructor"));

			// Released early, the release texts follow the tow text on screen.
			Assert.Equal("Remember to retract the landing gear.", Said(g.Run("tap tapReadyForTakeoff", "tap hook", "wait 5.4", "show")));
			Assert.Equal("Awesome take-off!!", Said(g.Run("wait 1.2", "show")));
		}
	}

	[Fact]
	public void TheRobotLaunchesFliesToAThermalAndRelaunchesAfterLanding() {
		using (Game g = Start(false, "keyEnableRobotMode int 1")) {
			SimWinchLaunch winch = GameObject.Find("winch_W1").GetComponent<SimWinchLaunch>();
			RobotGliderPlayer robot = Of<RobotGliderPlayer>();
			// Robot mode removes its preference, so the next scene start is not a robot flight.
			Assert.False(PlayerPrefs.HasKey("keyEnableRobotMode"));
			Assert.True(Of<SimAutoPilot>().activate);
			g.Run("wait 4");
			// After 4 s the robot is still on the winch.
			Assert.False(winch.release);

			// Released 1000 m above the winch, then low with a thermal 2 km ahead to the side.
			Place(winch.transform.position, 1100f, 270f, 28f);
			g.Run("wait 0.1");
			Assert.True(robot.isHookReleased);
			Place(Player.transform.position, 200f, 270f, 28f);
			Transform thermal = Tagged("ThermalManager").GetChild(0);
			// The thermal is offset by (-1500, 0, 1500), and atan2(-1500, 1500) gives -45 degrees.
			// That is a heading of 315, which the 310 to 320 range checks.
			thermal.position = Player.transform.position + new Vector3(-1500f, 0f, 1500f);
			g.Run("wait 3");
			Assert.Same(thermal, robot.targetThermal);
			Assert.InRange(robot.autoPilot.tHeading_hold.eulerAngles.y, 310f, 320f);
			float heading = Player.transform.eulerAngles.y;
			g.Run("wait 4");
			// The glider must turn by at least 1 degree from 270 towards the thermal, without
			// passing 320.
			Assert.InRange(Player.transform.eulerAngles.y, heading + 1f, 320f);

			// Landed: a restart, then a launch 10 s later.
			Place(Player.transform.position, 0.8f, 270f, 0f);
			g.Run("wait 9.5");
			Assert.InRange(Vector3.Distance(Player.transform.position, GameObject.Find("spawnSpot_W1").transform.position), 0f, 1f);
			Assert.True(winch.release);
			// At 16 s in all, the glider has left the winch and is moving at 2 to 40 m/s.
			g.Run("wait 6.5");
			Assert.False(winch.release);
			Assert.InRange(Player.rigidbody.velocity.magnitude, 2f, 40f);
		}
	}
}
