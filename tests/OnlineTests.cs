// Online play through the host: this process is one phone (Anna), the server stand-in and the other pilots are processes the test starts.
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class OnlineTests {
	// Anna's way from the menu to the flight: the online mode's button, her name, the first location and aircraft.
	static void MenuToFlight(Game game, string mode, string count) {
		game.Run("wait 0.5", "tap " + mode, "type Anna", "button Connect");
		Online.Until(game, "txtPilotsOnline: " + count, 30);
		game.Run("tap btnSelect");
		Online.Until(game, "scene: aircrafts", 10);
		game.Run("tap btnSelectImperial");
		Online.Until(game, "scene: main", 10);
	}

	static T[] All<T>() where T : Object {
		return Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
	}

	// where a pilot process last showed that object ("show NAME")
	static Vector3 Shown(Proc pilot, string name) {
		pilot.Send("show " + name);
		string line = pilot.WaitFor(name + ": position", 5).Split('\n').Last(l => l.StartsWith(name + ": position"));
		line = line.Substring(name.Length + ": position (".Length);
		float[] v = line.Substring(0, line.IndexOf(')')).Split(',').Select(x => float.Parse(x, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
		return new Vector3(v[0], v[1], v[2]);
	}

	[Fact]
	public void PilotsOnlineCountsTheLocationsRoomsAndSelectDisconnects() {
		using (Online net = new Online())
		using (Game game = new Game("intro", "keySkipSplash int 1")) {
			net.Pilot("main", Online.Flight("Bob", false));
			Proc cid = net.Pilot("main", Online.Flight("Cid", false));
			game.Run("wait 0.5", "tap tapFlyOnline", "type Anna", "button Connect", "wait 1.5");
			Online.Until(game, "txtPilotsOnline: 2 pilots online", 60);
			game.Run("tap btnNext");
			Assert.Contains("txtPilotsOnline: Counting pilots...", game.Show());
			Online.Until(game, "txtPilotsOnline: 0 pilot online", 10);
			game.Run("tap btnBack");
			Online.Until(game, "txtPilotsOnline: 2 pilots online", 10);
			cid.Dispose();
			Online.Until(game, "txtPilotsOnline: 1 pilot online", 10);
			game.Run("tap btnSelect");
			Assert.False(PhotonNetwork.connected);
			Online.Until(game, "scene: aircrafts", 10);
		}
	}

	[Fact]
	public void FreeFlightSharesWeatherAndGlidersAndOutlivesTheMaster() {
		using (Online net = new Online())
		using (Game game = new Game("intro", "keySkipSplash int 1")) {
			Proc bob = net.Pilot("main", Online.Flight("Bob", false));
			bob.WaitFor("Prepare launcher", 30);
			MenuToFlight(game, "tapFlyOnline", "1 pilot online");
			string printed = Online.Until(game, "Prepare launcher", 30);
			Assert.Contains("log: Joining room", printed);
			Assert.False(PhotonNetwork.isMasterClient);
			bob.WaitFor("\"Anna has joined.\"", 10, true);

			// the master's thermals and wind, and each pilot's glider on the other phone
			string wind = bob.Output.Split('\n').First(l => l.StartsWith("log: Wind at:"));
			Assert.Contains(wind, printed);
			Assert.Equal(40, All<ThermalObjectNET>().Count(t => t.isRemote));
			// each phone shifts its world to its camera: compare from the home way point
			Transform thermal = All<ThermalObjectNET>().First().transform, home = GameObject.Find("Zeltweg").transform;
			Assert.True(Vector3.Distance(thermal.position - home.position, Shown(bob, thermal.name) - Shown(bob, "Zeltweg")) < 0.2f);
			// the radar names him, seen from behind her glider
			game.Run("tap tapStart", "wait 1", "tap viewSwitch");
			Online.Until(game, "\"Bob\"", 10);
			OwnerInfo other = All<OwnerInfo>().Single();
			Assert.Equal("Bob", other.ownerName);
			string spot = Regex.Match(bob.Output, @"SpawnSpot: (\S+) available!").Groups[1].Value;
			Assert.True(Vector3.Distance(GameObject.Find(spot).transform.position, other.transform.position) < 2f);
			Assert.Equal(13, other.gameObject.layer);
			Assert.NotEqual("Player", other.tag);
			bob.Send("tap tapStart", "show glider_ASK21_observer(Clone)");
			bob.WaitFor("glider_ASK21_observer(Clone): position", 5);
			Assert.True(GameObject.Find("tapChat").activeSelf);

			// Bob's gear goes up: the state bit shows it on Anna's phone; a suspend pauses her glider through PlayerManagerNET
			bob.Send("wait 1", "tap gear");
			game.Run("wait 4");
			Assert.True(other.GetComponent<StateSyncNET>().observerLandingGearUp.activeSelf);
			game.Run("suspend", "wait 1");
			Assert.Equal(RigidbodyConstraints.FreezeAll, Game.Player.rigidbody.constraints);
			game.Run("tap tapResume");
			Assert.Equal(RigidbodyConstraints.None, Game.Player.rigidbody.constraints);

			// Bob's winch launch: his glider moves on Anna's phone where it does on his
			bob.Send("tap tapReadyForTakeoff");
			Rigidbody seen = other.rigidbody;
			for (int i = 0; i < 75 && seen.velocity.magnitude < 10f; i++) game.Run("wait 0.2");
			Assert.True(seen.velocity.magnitude >= 10f, "observer speed " + seen.velocity.magnitude);
			Vector3 there = seen.position - home.position;
			Vector3 his = Shown(bob, "glider_ASK21_player(Clone)") - Shown(bob, "Zeltweg");
			Assert.True(Vector3.Distance(there, his) < 25f, there + " seen, " + his + " flown");

			// the master leaves: his glider goes, Anna becomes master and keeps the weather
			bob.Send("tap tapPause", "wait 1", "tap tapEndGame");
			bob.WaitFor("scene: intro", 10);
			Online.Until(game, "\"Bob has left.\"", 10);
			game.Run("wait 0.1");
			Assert.Empty(All<OwnerInfo>());
			Assert.True(PhotonNetwork.isMasterClient);
			Assert.Equal(40, All<ThermalObjectNET>().Length);
			game.Run("tap tapPause", "wait 1", "tap tapEndGame");
			// back on intro, at the menu: no splash
			Online.Until(game, "text txtVersion", 10);
			Assert.False(PhotonNetwork.connected);
		}
	}

	[Fact]
	public void NoServerEndsOnIntroWithTheMessageOnce() {
		// a loopback port where nothing listens
		TcpListener free = new TcpListener(IPAddress.Loopback, 0);
		free.Start();
		Environment.SetEnvironmentVariable("PHOTON_SERVER", free.LocalEndpoint.ToString());
		free.Stop();
		try {
			using (Game game = new Game("main", Online.Flight("Anna", false))) {
				Online.Until(game, "text returnMessage: Failed to connect.\\nCheck your internet connection!", 10);
				Assert.Single(Regex.Matches(game.Printed, "log: Failed to connect."));
				Assert.DoesNotContain("returnMessage", game.Run("wait 5", "show"));
				using (Game again = game.Restart("intro")) Assert.DoesNotContain("returnMessage", again.Run("wait 0.5", "show"));
			}
		} finally {
			Environment.SetEnvironmentVariable("PHOTON_SERVER", null);
		}
	}

	[Fact]
	public void ServerGoneEndsTheFlightOnIntroWithTheMessage() {
		using (Online net = new Online())
		using (Game game = new Game("main", Online.Flight("Anna", false))) {
			Online.Until(game, "Prepare launcher", 30);
			net.StopServer();
			Online.Until(game, "text returnMessage: Internet connection failed.\\nGame disconnected!", 10);
		}
	}

	[Fact]
	public void AFullRoomIsLeftForANewOneAndARefusedJoinEndsOnIntro() {
		using (Online net = new Online())
		using (Game game = new Game("main", Online.Flight("Anna", false))) {
			Proc bob = net.Pilot("main", Online.Flight("Bob", false));
			bob.WaitFor("Joined Room", 20);
			// Anna's scene takes one pilot a room: Bob's room is full for her, and hers for the others
			game.Find<GameManagerNET>("FlightEnvironment").maxPlayersPerRoom = 1;
			Assert.Contains("Create new room", Online.Until(game, "Prepare launcher", 30));
			Assert.True(PhotonNetwork.isMasterClient);
			bob.Dispose();
			Proc cid = net.Pilot("main", Online.Flight("Cid", false));
			cid.WaitFor("text returnMessage: Failed to join game.\\nCheck your internet connection!", 30, true);
			Assert.Contains("scene: intro", cid.Output);
		}
	}

	[Fact]
	public void RaceStartsOnEveryPhoneClosesTheRoomAndRunsItsTurnPoints() {
		using (Online net = new Online())
		using (Game game = new Game("intro", "keySkipSplash int 1")) {
			Proc bob = net.Pilot("main", Online.Flight("Bob", true));
			bob.WaitFor("Prepare launcher", 30);
			bob.Send("tap tapStart");
			bob.WaitFor("Waiting for opponents", 10, true);
			MenuToFlight(game, "tapRaceOnline", "1 pilot online");
			Online.Until(game, "Waiting for opponents", 30);
			game.Run("tap tapStart");
			CompetitionManagerNET race = All<CompetitionManagerNET>().Single();
			Assert.False(race.tapRaceStart.activeSelf);
			Assert.True(All<SimWinchLaunch>().All(w => w.glider == null));
			Assert.NotNull(GameObject.Find("turnPoint1"));
			Assert.Null(GameObject.Find("turnPoint2"));

			// Bob, the master, starts it: his count reaches every phone; below 10 the room is closed, so Cid makes his own
			bob.Send("tap tapRaceStart");
			Assert.Contains("\"Race starts in 29\"", Online.Until(game, "\"Race starts in 28\"", 10));
			Online.Until(game, "\"Race starts in 9\"", 25);
			// Anna flies on while the others are waited for
			Proc cid = net.Pilot("main", Online.Flight("Cid", true));
			Online.Until(game, _ => cid.Has("Create new room"), 20, "room of Cid's");
			Assert.DoesNotContain("Joining room", cid.Output);
			// Bob flies with his spoilers out, so that his own turn point messages come later than Anna's
			bob.Send("axis Keyboard Spoilers -1");
			bob.Watch();
			// at 0 each glider is put at the start, beside it by its player number
			Rigidbody glider = Game.Player.rigidbody;
			for (int i = 0; i < 300 && glider.velocity.magnitude < 30f; i++) game.Run("wait 0.05");
			Vector3 offset = glider.position - GameObject.FindGameObjectWithTag("wpStartPoint").transform.position;
			Assert.True(Vector3.Distance(offset, new Vector3(40f, 0f, 40f)) < 5f, "Anna (player 2) starts at " + offset);
			Assert.True(Mathf.Abs(glider.velocity.magnitude - 35f) < 2f, "speed " + glider.velocity.magnitude);

			// one turn point shows at a time: each tells Anna, and Bob by her name; she is put just before each
			// (test-only move), so that drift can't make her miss it
			for (int n = 1; n <= 3; n++) {
				Transform tp = GameObject.Find("turnPoint" + n).transform;
				glider.transform.position = tp.position - Vector3.forward * 40f;
				glider.transform.rotation = Quaternion.identity;
				glider.velocity = Vector3.forward * 35f;
				Online.Until(game, n < 3 ? "\"Completed task#" + n + "\"" : "\"Race finished!\"", 30);
				if (n > 1) continue;
				Assert.Null(GameObject.Find("turnPoint1"));
				Assert.NotNull(GameObject.Find("turnPoint2"));
				Online.Until(game, _ => bob.Has("\"Anna has completed task#1\""), 10, "task on Bob's phone");
			}
			Online.Until(game, _ => bob.Has("\"Anna has finished the race.\""), 10, "finish on Bob's phone");

			// a restart in a race ends the session
			game.Run("tap tapPause", "wait 1", "tap tapRestartGame");
			Online.Until(game, "scene intro", 10);
			Assert.False(PhotonNetwork.connected);
			bob.WaitFor("\"Anna has left.\"", 10);
		}
	}
}
