// The flight scene `main` offline: start, winch launch, flight and instruments, run through the host as a user would.
using UnityEngine;
using Xunit;
using static Game;

public class FlightTests {
	/// <summary>
	/// Every Game built here gets these preferences: the location key picks the Zeltweg terrain,
	/// and the second key sets the path of the player's glider prefab.
	/// </summary>
	static readonly string[] Prefs = { "keyLocationName string Terrain_Zeltweg_Austria", "keyPlayerPrefabPathOffline string Prefabs/Aircrafts/glider_DG808S_player" };

	/// <summary>The flight scene with wind from the west (seed 4), the glider out and the start panel tapped with the phone held flat.</summary>
	static Game Start() {
		// The 6 s wait covers loading and the spawn, which the first test sees finish between 5.1
		// s and 5.6 s. The phone is tilted flat before the tap, so the tapStart that prints
		// "Controls Calibrated" sees the flat phone. The last 0.2 s lets the panel change reach
		// the screen.
		Game g = Boot();
		g.Run("wait 6", "tilt 0 0 -1", "tap tapStart", "wait 0.2");
		return g;
	}

	static Game Boot() {
		Game g = new Game("main", Prefs);
		// The seed is set before any wait. The tests rely on it for the west wind and for the
		// spawn at spawnSpot_W1 with winch_W1.
		Random.seed = 4;
		return g;
	}

	static Transform Part(string path) {
		// Takes a '/'-separated path below the player's root and gives null when no part has that
		// path.
		return Player.transform.Find(path);
	}

	static SimWinchLaunch Winch(string name) {
		// GameObject.Find gives null for an unknown name, so a wrong name fails here with a null
		// reference, not with a failed assertion.
		return GameObject.Find(name).GetComponent<SimWinchLaunch>();
	}

	static float Signed(float angle) {
		// Maps Euler angles in 0..360 to -180..180, so a small turn either way can be compared by
		// size: 350 becomes -10, and 10 stays 10.
		return angle > 180f ? angle - 360f : angle;
	}

	/// <summary>A point relative to the home way point, which sits at the terrain's origin on the ground.</summary>
	static Vector3 Ground(float x, float y, float z) {
		// The offsets are world metres, so Ground(0, 0, 0) is the home point itself and y is the
		// height above it.
		return GameObject.FindGameObjectWithTag("wpHome").transform.position + new Vector3(x, y, z);
	}

	/// <summary>Moves the first thermal over the terrain at (x, z), keeping its height (test-only move).</summary>
	static void ThermalAt(float x, float z) {
		Transform thermal = GameObject.FindGameObjectWithTag("ThermalManager").transform.GetChild(0);
		// Only x and z change. The thermal's current height above home is passed back as the y
		// offset: with home at y 700 and the thermal at 1500, the offset is 800 and the thermal
		// stays at 1500.
		thermal.position = Ground(x, thermal.position.y - Ground(0f, 0f, 0f).y, z);
	}

	/// <summary>Puts the glider at a point, flying level at 30 m/s towards a heading (test-only move).</summary>
	static void Place(Vector3 at, float heading) {
		// Position and rotation are set before the velocity so that transform.forward already
		// points along the new heading. Heading 270 faces -x (west), and 0 faces +z.
		Player.transform.position = at;
		Player.transform.rotation = Quaternion.Euler(0f, heading, 0f);
		Player.rigidbody.velocity = Player.transform.forward * 30f;
		// Clearing the spin stops an old roll or yaw from carrying into the new spot.
		Player.rigidbody.angularVelocity = Vector3.zero;
	}

	[Fact]
	public void StartLoadsTheTerrainMakesTheWeatherAndSpawnsAtTheWindsFirstSpot() {
		using (Game g = Boot()) {
			// Run returns the text its commands produced. At 0.2 s the scene is still loading, and
			// by 0.7 s it is waiting for clearance.
			Assert.Matches(@"text loadingProgress: \d+%", g.Run("wait 0.2", "show"));
			Assert.Contains("Waiting for take-off clearance", g.Run("wait 0.5", "show"));
			Transform thermals = GameObject.FindGameObjectWithTag("ThermalManager").transform;
			Assert.Equal(40, thermals.childCount);
			foreach (Transform t in thermals) {
				Assert.Equal(12, t.gameObject.layer);
				Assert.False(t.renderer.enabled);
				Assert.NotNull(t.GetComponentInChildren<CloudBillboard>());
			}
			Assert.Single(Object.FindObjectsOfType<SimWind>());
			// The player is still missing 5.1 s in (0.2 + 0.5 + 4.4) and is there at 5.6 s, so the
			// spawn happens in that half second.
			Assert.Null(Player);
			string printed = g.Run("wait 4.4");
			Assert.Null(Player);
			printed += g.Run("wait 0.5");
			// The wind line is checked against all text printed so far, not only the two waits
			// captured above.
			Assert.Contains("Wind at: W", g.Printed);
			Assert.Contains("SpawnSpot: spawnSpot_W1 available!", printed);
			Assert.InRange(Vector3.Distance(Player.transform.position, GameObject.Find("spawnSpot_W1").transform.position), 0f, 1.5f);
			// Spawning also hooks the player's own rigidbody onto the winch of the same spot.
			Assert.Same(Player.rigidbody, Winch("winch_W1").glider);

			// The panel is checked after calibration: READY is offered, the GPS shows the home
			// field, and the clearance text is gone.
			string screen = g.Run("tilt 0 0 -1", "tap tapStart", "wait 0.2", "show");
			Assert.Contains("\"Controls Calibrated\"", screen);
			Assert.Contains("text tapReadyForTakeoff: << READY >>", screen);
			Assert.Contains("text gpsWaypoint: Zeltweg", screen);
			Assert.DoesNotContain("clearanceText", screen);
			Assert.True(GameObject.Find("cockpitCamera").camera.enabled);
			Assert.False(GlobalInput.useZInput);
		}
	}

	[Fact]
	public void ASpotWithAnAircraftWithin20MetresIsSkipped() {
		using (Game g = Boot()) {
			g.Run("wait 1");
			// A trigger box on layer 13, 15 m above spot W1, acts as another aircraft inside the
			// 20 m check. It is added at 1 s, well before the spawn at about 5.5 s, so the spawn
			// moves on to W2 and its winch.
			GameObject parked = new GameObject("parkedGlider");
			parked.layer = 13;
			parked.AddComponent<BoxCollider>().isTrigger = true;
			parked.transform.position = GameObject.Find("spawnSpot_W1").transform.position + Vector3.up * 15f;
			Assert.Contains("SpawnSpot: spawnSpot_W2 available!", g.Run("wait 5"));
			Assert.InRange(Vector3.Distance(Player.transform.position, GameObject.Find("spawnSpot_W2").transform.position), 0f, 1.5f);
			Assert.Same(Player.rigidbody, Winch("winch_W2").glider);
		}
	}

	[Fact]
	public void ReadyPullsTwoSecondsLaterTheGliderClimbsAndTheHookTapReleases() {
		using (Game g = Start()) {
			SimWinchLaunch winch = Winch("winch_W1");
			SimAircraft ac = Of<SimAircraft>();
			// For 1.5 s after READY the glider stays below 0.5 m/s, which bears out the two-second
			// delay before the pull.
			Assert.DoesNotContain("READY", g.Run("tap tapReadyForTakeoff", "wait 1.5", "show"));
			Assert.InRange(Player.rigidbody.velocity.magnitude, 0f, 0.5f);
			g.Run("wait 5");
			Assert.InRange(ac.fwdGndspeed, 10f, 40f);
			// While pulling, the rope end stays within 1 cm of the winch, and the rope is drawn.
			Assert.InRange(Vector3.Distance(winch.transform.position, Of<RopeScript>().ropeEnd.position), 0f, 0.01f);
			Assert.NotNull(GameObject.Find("ropeRender"));
			g.Run("wait 8");
			float agl = ac.altitudeAGL;
			Assert.InRange(agl, 30f, 300f);
			// The hook is tapped about 2.1 s after the height sample, and the climb in that time
			// must exceed 10 m.
			string printed = g.Run("wait 2", "tap hook", "wait 0.1");
			Assert.True(ac.altitudeAGL > agl + 10f);
			Assert.Contains("Hook released", printed);
			// A release clears the winch's glider, plays the hook sound and removes the drawn
			// rope.
			Assert.Null(winch.glider);
			Assert.True(Part("sndHook").audio.isPlaying);
			Assert.Null(GameObject.Find("ropeRender"));
		}
	}

	[Fact]
	public void TheWinchLetsGoWhenTheCableIsSteepOrTheGliderAThousandMetresUp() {
		using (Game g = Start()) {
			SimWinchLaunch winch = Winch("winch_W1");
			g.Run("tap tapReadyForTakeoff", "wait 2.5");
			// Both spots are 300 m above the winch, at 120 m and then at 100 m along z. Measured
			// from the ground, the cable angles are about 68.2° and 71.6°, so the steep-cable
			// limit lies between them.
			Place(winch.transform.position + new Vector3(0f, 300f, 120f), 270f);
			Assert.DoesNotContain("Hook released", g.Run("wait 0.1"));
			Place(winch.transform.position + new Vector3(0f, 300f, 100f), 270f);
			Assert.Contains("Hook released", g.Run("wait 0.1"));
			Assert.Null(winch.glider);

			// Hooked again as the game manager readies a winch; not pulling, only the height rule applies.
			winch.glider = Player.rigidbody;
			winch.winchHook = GameObject.FindGameObjectWithTag("PlayerWinchHook").transform;
			// At 3000 m the cable is shallow (about 18° at 990 m up), so only the height rule can
			// act: 990 m stays hooked and 1010 m lets go, which brackets 1000 m.
			Place(winch.transform.position + new Vector3(0f, 990f, 3000f), 270f);
			Assert.DoesNotContain("Hook released", g.Run("wait 0.1"));
			Place(winch.transform.position + new Vector3(0f, 1010f, 3000f), 270f);
			Assert.Contains("Hook released", g.Run("wait 0.1"));
		}
	}

	[Fact]
	public void AfterTheLaunchTheGliderGlidesAMinuteWithoutInput() {
		using (Game g = Start()) {
			SimWinchLaunch winch = Winch("winch_W1");
			SimAircraft ac = Of<SimAircraft>();
			g.Run("tap tapReadyForTakeoff");
			// Allows up to 80 s, checked once a second, for the winch to let go by itself.
			for (int i = 0; i < 80 && winch.glider != null; i++) g.Run("wait 1");
			Assert.Null(winch.glider);
			Assert.True(ac.altitudeAGL > 300f);
			// Each second of the hands-off minute must keep the airspeed at 15–45, the bank within
			// 45° and the glider more than 50 m above the ground.
			for (int i = 0; i < 60; i++) {
				g.Run("wait 1");
				Assert.InRange(ac.fwdAirspeed, 15f, 45f);
				Assert.InRange(ac.bankAngle, -45f, 45f);
				Assert.True(ac.altitudeAGL > 50f);
			}
		}
	}

	[Fact]
	public void TiltAndAxesMoveTheSurfacesAndFlapDetentsAndTrimStopAtTheirEnds() {
		using (Game g = Start()) {
			SimAircraftControl c = Of<SimAircraftControl>();
			Animation anim = Part("model").animation;
			// A sideways tilt of 0.2 gives an aileron input of 0.2 and opposite deflections on the
			// two ailerons, and moves the aileron animation.
			g.Run("tilt 0.2 0 -1", "wait 0.5");
			Assert.Equal(0.2f, c.inputAil, 3);
			Assert.True(c.ailLeft.alpha_control < -10f);
			Assert.Equal(-c.ailLeft.alpha_control, c.ailRight.alpha_control);
			Assert.True(anim["aileron"].time < 0.3f);
			g.Run("tilt 0 0 -1", "axis Keyboard Elevator 0.5", "wait 0.5");
			Assert.Equal(0.5f, c.inputEle, 3);
			Assert.True(c.eleLeft.alpha_control < -10f);
			g.Run("axis Keyboard Elevator 0");

			// Four taps down from the starting detent stop at detent 0, so the lowest detent
			// holds. flap_constant is 0.0025 per degree, so 13° gives 0.0325.
			for (int i = 0; i < 4; i++) g.Run("tap flapsDn");
			Assert.Equal(0, c.flapPosition);
			Assert.Equal(13f * 0.0025f, c.flaps[0].flap_constant, 5);
			Assert.Contains("text uiDisplayFlapsAngle: FLP:13", g.Run("wait 0.2", "show"));
			// Seven taps up stop at detent 5, the top one, which the display shows as FLP:-9.
			for (int i = 0; i < 7; i++) g.Run("tap flapsUp");
			Assert.Equal(5, c.flapPosition);
			Assert.Contains("FLP:-9", g.Run("wait 0.2", "show"));
			Assert.True(Part("sndFlaps").audio.playCount > 0);

			// The elevator axis was reset to 0 above, so the trim alone sets the input: it stops
			// at 0.1 going up and at -0.1 going down.
			for (int i = 0; i < 7; i++) g.Run("tap eleTrimUp");
			Assert.Equal(0.1f, c.inputEle, 3);
			for (int i = 0; i < 12; i++) g.Run("tap eleTrimDown");
			Assert.Equal(-0.1f, c.inputEle, 3);
		}
	}

	[Fact]
	public void GearBrakeSpoilerRudderAndTouchDown() {
		using (Game g = Start()) {
			ControlStickAnimationMixing mix = Of<ControlStickAnimationMixing>();
			SimAircraftControl c = Of<SimAircraftControl>();
			// Gear up drops the drag to 0, sets bit 0 of the synced state and runs the gear
			// animation to its end. Gear down restores a drag of 0.001 and clears the bit.
			g.Run("tap gear", "wait 1");
			Assert.False(Of<SimAircraft>().gearDown);
			Assert.Equal(0f, Player.rigidbody.drag);
			Assert.Equal(1, Of<StateSyncNET>().state & 1);
			Assert.Equal(1f, mix.target["gear"].time);
			Assert.Equal(1, Part("sndGear").audio.playCount);
			g.Run("tap gear", "wait 1");
			Assert.True(mix.gearDown);
			Assert.Equal(0.001f, Player.rigidbody.drag);
			Assert.Equal(0, Of<StateSyncNET>().state & 1);
			Assert.Equal(0f, mix.target["gear"].time);

			WheelBrake brake = Of<WheelBrake>();
			// The brake torque rises above 200 while the brake is held and falls below 50 within 3
			// s of letting go.
			g.Run("press brake", "wait 1");
			Assert.True(brake.wc.brakeTorque > 200f);
			g.Run("release", "wait 3");
			Assert.True(brake.wc.brakeTorque < 50f);

			// The spoiler is dragged 20 units up (negative y), which gives a negative input and
			// spoilers out. The rudder is dragged 20 to the right and must recentre within 0.5
			// after release.
			g.Run("press spoiler", "move 0 -10", "move 0 -5", "move 0 -5", "release", "wait 0.1");
			Assert.True(c.inputSpoiler < -0.2f);
			Assert.True(c.spoilers[0].spoiler_constant > 0.04f);
			g.Run("press rudder", "move 10 0", "move 5 0", "move 5 0", "wait 0.5");
			Assert.True(c.rudder.alpha_control > 2f);
			g.Run("release", "wait 1");
			Assert.InRange(c.rudder.alpha_control, -0.5f, 0.5f);
			g.Run("axis Keyboard Rudder 1", "wait 0.5");
			Assert.Equal(1f, c.inputRud, 2);
			g.Run("axis Keyboard Rudder 0");

			AudioSource touchDown = Part("wheelMainL").audio;
			int plays = touchDown.playCount;
			// A 3 m lift takes the wheel off the ground. The touch-down sound must not play while
			// airborne at 0.3 s and must play exactly once by 1.8 s.
			Player.transform.position += Vector3.up * 3f;
			g.Run("wait 0.3");
			Assert.False(touchDown.isPlaying);
			g.Run("wait 1.5");
			Assert.Equal(plays + 1, touchDown.playCount);
		}
	}

	[Fact]
	public void WindFadesNearTheGroundTheRidgeAndThermalsLiftAndTheWingsFlex() {
		using (Game g = Start()) {
			SimWind wind = Object.FindObjectsOfType<SimWind>()[0];
			// Setting min and max speed both to 8, and the vectors directly, fixes a steady north
			// wind of 8 m/s along +z.
			wind.windDir = SimWind.WindDirection.N;
			wind.vWindMin = wind.vWindMax = 8f;
			wind.v = wind.vWind = new Vector3(0f, 0f, 8f);
			SimAircraft ac = Of<SimAircraft>();
			// At ground level the aircraft feels only 0.5–2 of the 8 m/s, and 80 m above the north
			// slope it feels all of it, with ridge lift.
			g.Run("wait 0.2");
			Assert.InRange(ac.vWind.magnitude, 0.5f, 2f);

			Place(GameObject.Find("Slope_N").transform.position + Vector3.up * 80f, 0f);
			g.Run("wait 1.5");
			Assert.Equal(8f, ac.vWind.magnitude, 2);
			Assert.True(ac.ridgeLiftSpeed > 3f);
			Assert.NotEqual(0f, Part("wingJointL/wingPanel").localEulerAngles.z);

			// With the thermal moved under the spot, the glider gets no lift 30 m above home and
			// over 3 m/s of lift 600 m above home.
			ThermalAt(-3000f, 3000f);
			Place(Ground(-3000f, 30f, 3000f), 0f);
			g.Run("wait 1.5");
			Assert.InRange(ac.thermalLiftSpeed, 0f, 0.1f);
			Place(Ground(-3000f, 600f, 3000f), 0f);
			g.Run("wait 2");
			Assert.True(ac.thermalLiftSpeed > 3f);

			// A sideslip turns the yaw string.
			Player.rigidbody.velocity = Quaternion.Euler(0f, 25f, 0f) * Player.transform.forward * 30f;
			g.Run("wait 0.3");
			Assert.InRange(Mathf.Abs(Signed(Part("yawString").localEulerAngles.y)), 5f, 30f);
			Assert.NotEqual(0f, Part("panel/turnCoordinator/ball").localEulerAngles.z);
		}
	}

	[Fact]
	public void InstrumentsAndTheHudFollowTheFlight() {
		using (Game g = Start()) {
			// This screen at 1 s is kept only to prove later that the display changes.
			string chrono = g.Run("wait 1", "show");
			g.Run("tap tapReadyForTakeoff", "wait 13");
			GameObject other = new GameObject("otherGlider");
			other.layer = 13;
			other.AddComponent<BoxCollider>().isTrigger = true;
			other.transform.position = Player.transform.position + Player.transform.forward * 7000f;
			string s = g.Run("wait 2.1", "show");
			SimAircraft ac = Of<SimAircraft>();
			// Headings of 260–279 match the launch run to the west.
			Assert.Matches(@"uiDisplayAS: A/S: [4-9]\d kts", s);
			Assert.Matches(@"uiDisplayASL: ASL:2[3-9]\d\d ft", s);
			Assert.Matches(@"uiDisplayAGL: AGL:[1-9]\d\d ft", s);
			Assert.Matches(@"uiDisplayHDG: HDG: 2[67]\d", s);
			Assert.Matches(@"uiDisplayVario: V: \d+\.\d\d kts", s);
			Assert.Matches(@"uiDisplayGNDspd: G/S: \d+ kts", s);
			Assert.Matches(@"uiDisplayWind: \d\d kts", s);
			Assert.Contains("uiDisplayGlideRatio: L/D:", s);
			Assert.Matches(@"gpsTrack: 2[67]\d", s);
			Assert.Matches(@"gpsDistance: +\d+\.\d nm", s);
			Assert.Matches(@"gpsBearing: \d\d\d", s);
			Assert.NotEqual(chrono, s);
			// The time since Start's tap is 0.2 + 1 + 13 + 2.1 = 16.3 s, so 00:16 is expected,
			// with a second of slack either way.
			Assert.Matches(@"chronoLCD: 00:1[5-7]", s);
			Assert.Matches(@"""\d+ \. \d nm \(\d+/1\)""|""\d+ \. \d nm \(~/1\)""", s);
			Assert.Matches(@"""\d \. \d nm""", s);
			Assert.Matches(@"""\d+ ft""", s);
			Assert.Matches(@"""2[67]\d degree""", s);

			Transform set = Part("panel/instrumentsImperial");
			Assert.False(Part("panel/instrumentsMetric").gameObject.activeSelf);
			Assert.NotEqual(0f, set.Find("altimeter").GetChild(0).localEulerAngles.z);
			Assert.InRange(set.Find("airspeed/needle").localEulerAngles.z, 60f, 320f);
			// Multiplying m/s by 196.85 gives ft/min, and 180° spans 2000 ft/min. So 5 m/s is 984
			// ft/min and about 88.6° of needle, and the needle may be 20° off.
			float vsi = 180f * Player.rigidbody.velocity.y * 196.85f / 2000f;
			Assert.InRange(Quaternion.Angle(set.Find("verticalSpeed/needle").localRotation, Quaternion.Euler(Mathf.Clamp(vsi, -180f, 180f), 0f, 0f)), 0f, 20f);
			Assert.True(Of<AHI>().pitch > 5f);
			Assert.InRange(Of<SimAtmosphere>().density, 1.1f, 1.2f);
			Assert.InRange(Part("panel/compass/needle").localEulerAngles.y, 260f, 280f);
			Assert.NotEqual(0f, Part("panel/vario/needle").localEulerAngles.y);
			Assert.Equal(ac.myRigid.velocity.y > 0f, Of<SimVario>().varioValue > 0f);
		}
	}

	[Fact]
	public void TheMetricSetShowsMetresAndKilometresPerHour() {
		// The instrument type is static and shared, so it is put back in finally, even after a
		// failed assertion, to keep the other tests on imperial units.
		GlobalGeneric.instrumentType = GlobalGeneric.InstrumentType.Metric;
		try {
			using (Game g = Start()) {
				g.Run("tap tapReadyForTakeoff", "wait 12");
				string s = g.Show();
				Assert.Matches(@"A/S: \d+ km/h", s);
				Assert.Matches(@"ASL:\d+ m", s);
				Assert.Matches(@"V: -?\d+\.\d\d m/s", s);
				Assert.Matches(@"gpsDistance: +\d+\.\d km", s);
				Assert.Matches(@"""\d+ \. \d km \(", s);
				Assert.False(Part("panel/instrumentsImperial").gameObject.activeSelf);
				SimAircraft ac = Of<SimAircraft>();
				// The metric airspeed is m/s times 3.6, compared to whole km/h.
				Assert.Equal(ac.fwdAirspeed * 3.6f, Of<ASI>().speed, 0);
				// The altimeter, less its sea-level offset, must read 80–105% of the true
				// altitude.
				Assert.InRange(Of<ALT>().alt / (ac.altitude - Of<ALT>().ASLOffset), 0.8f, 1.05f);
			}
		} finally {
			GlobalGeneric.instrumentType = GlobalGeneric.InstrumentType.Imperial;
		}
	}

	[Fact]
	public void TheVarioBeepsFasterAsTheLiftGrows() {
		using (Game g = Start()) {
			ThermalAt(-3000f, 3000f);
			Place(Ground(-3000f, 600f, 3000f), 0f);
			g.Run("wait 1.2");
			AudioSource tone = Part("panel/vario").audio;
			System.Collections.Generic.List<int> gaps = new System.Collections.Generic.List<int>();
			float last = tone.volume;
			// The tone is sampled for 300 single frames. Each change in volume records the number
			// of frames since the previous change.
			for (int f = 0, on = 0; f < 5 * 60; f++) {
				g.phone.Frame();
				if (tone.volume == last) continue;
				gaps.Add(f - on);
				on = f;
				last = tone.volume;
			}
			Assert.True(gaps.Count >= 10);
			// gaps[0] runs from frame 0, not from a change, so the comparison starts at gaps[1].
			// The last gap must be more than 5 frames shorter as the lift grows.
			Assert.True(gaps[1] > gaps[gaps.Count - 1] + 5);
		}
	}
}
