// The host's glider prefabs (Resources "Prefabs/Aircrafts/glider_*_player"), as the Unity project holds them: body, wheels, airfoils, flight scripts, sounds, cockpit instruments and camera mounts, with each type's numbers.
using System;
using UnityEngine;

/// <summary>
/// Builds one player glider prefab for each entry in Types and registers each under a Resources
/// path. Build assembles the physics, airfoils, controls, instruments, sounds and camera mounts on
/// one root, and passes the shared SimAircraft, control and animation mixer to each component that
/// needs them.
/// </summary>
public static class Gliders {
	/// <summary>
	/// These layer numbers are used directly and as bit masks. 1 &lt;&lt; 8 gives 256 for terrain,
	/// and the radar's thermal-plus-aircraft mask is 4096 | 8192 = 12288.
	/// </summary>
	public const int TerrainLayer = 8, ThermalLayer = 12, AircraftLayer = 13;

	/// <summary>One glider type's numbers (metres, kilograms, degrees).</summary>
	public class Spec {
		public string name;
		/// <summary>
		/// These component types are added by reflection: profile goes on the wings object and
		/// polar on the root. HQ2512 has a null polar and carries cdOffsets instead.
		/// </summary>
		public Type profile, polar;
		public float mass, span, wingArea, aileronArea, tailArea, finArea, incidence, dihedral, angularDrag;
		public Vector3 inertia, cg;
		/// <summary>
		/// Only DG808S sets hasFlap. It decides whether the inner wings also act as flaps and
		/// whether the stick animation mixes flaps.
		/// </summary>
		public bool hasFlap;
		/// <summary>Drag added every 10 km/h, for a type without its own polar modifier.</summary>
		public float[] cdOffsets;
	}

	// A small wing at a high incidence trims near 6 degrees and 30 m/s: there the profile's drag grows with speed faster
	// than the polar modifiers take it away, which damps the speed swings; a light pitch inertia lets the nose follow.
	public static readonly Spec[] Types = {
		new Spec { name = "ASK21", profile = typeof(SimNACA_64215), polar = typeof(PolarModifier_ASK_21), mass = 420f, span = 17f,
			wingArea = 6f, aileronArea = 3f, tailArea = 2f, finArea = 1.2f, incidence = 7.5f, dihedral = 4f, angularDrag = 3f,
			inertia = new Vector3(500f, 3200f, 2600f), cg = new Vector3(0f, 0f, 0.1f) },
		new Spec { name = "DG808S", profile = typeof(SimNACA_2412), polar = typeof(PolarModifier_DG_808S), mass = 400f, span = 18f,
			wingArea = 6f, aileronArea = 3f, tailArea = 2f, finArea = 1.2f, incidence = 7f, dihedral = 4f, angularDrag = 3f,
			inertia = new Vector3(500f, 3200f, 2700f), cg = new Vector3(0f, 0f, 0.1f), hasFlap = true },
		new Spec { name = "HQ2512", profile = typeof(SimHQ_2512), polar = null, mass = 380f, span = 15f,
			wingArea = 6f, aileronArea = 3f, tailArea = 2f, finArea = 1.1f, incidence = 7f, dihedral = 4f, angularDrag = 3f,
			inertia = new Vector3(500f, 2600f, 2100f), cg = new Vector3(0f, 0f, 0.1f),
			cdOffsets = new[] { 0f, 0f, 0f, 0f, 0f, 0f, 0.01f, 0.02f, 0.03f, 0.04f, 0.05f, 0.06f, 0.07f, 0.08f, 0.09f, 0.1f, 0.11f, 0.12f, 0.13f, 0.14f } },
	};

	/// <summary>
	/// Builds each type once and stores it under "Prefabs/Aircrafts/glider_&lt;name&gt;_player",
	/// for example "Prefabs/Aircrafts/glider_ASK21_player".
	/// </summary>
	public static void Register() {
		foreach (Spec s in Types) Resources.Register("Prefabs/Aircrafts/glider_" + s.name + "_player", Build(s));
	}

	/// <summary>
	/// Order matters here. SimAircraft and SimAtmosphere must exist before the airfoils that take
	/// them, the control before the mixer, autopilot and sounds, and the cockpit before the robot
	/// searches for its compass.
	/// </summary>
	public static GameObject Build(Spec s) {
		GameObject root = Make.Obj("glider_" + s.name + "_player", null);
		// The root is tagged Player and put on the aircraft layer, which the radar mask further
		// down also includes.
		root.tag = "Player";
		root.layer = AircraftLayer;
		Rigidbody rb = root.AddComponent<Rigidbody>();
		rb.mass = s.mass;
		rb.angularDrag = s.angularDrag;
		rb.inertiaTensor = s.inertia;
		// The fuselage box is 6.5 long and centred 1.25 back, so it spans z from -4.5 to 2.0. The
		// wing box is the full span wide, at the 0.45 height of the wing foils.
		Box(root, new Vector3(0f, 0.2f, -1.25f), new Vector3(0.7f, 0.8f, 6.5f));
		Box(root, new Vector3(0f, 0.45f, 0f), new Vector3(s.span, 0.12f, 0.9f));

		SimAircraft ac = root.AddComponent<SimAircraft>();
		ac.myRigid = rb;
		ac.transformCG = Make.Obj("CG", root, s.cg).transform;
		// This is a layer mask with bit 8 set, not a layer number.
		ac.terrainLayer = 1 << TerrainLayer;
		SimAtmosphere atm = root.AddComponent<SimAtmosphere>();
		atm.aircraft = ac;

		// Airfoils: inner wings (flaps, spoilers) and ailerons under the profile, the tail under the plate.
		GameObject wings = Make.Obj("wings", root);
		wings.AddComponent(s.profile);
		// Each side gets half of the wing and aileron areas. Inner and outer lie at 17% and 38% of
		// span from the centre. For ASK21 (span 17, wingArea 6, aileronArea 3) the inner wings are
		// 3 m² at x ±2.89 and the ailerons 1.5 m² at x ±6.46.
		float a = s.wingArea / 2f, b = s.aileronArea / 2f, inner = s.span * 0.17f, outer = s.span * 0.38f;
		// The left foils get the negative dihedral, so both panels tilt up alike. The ailerons sit
		// 0.15 higher, 0.05 further back and 1 degree lower in incidence than the inner wings.
		SimAirfoil wingL = Foil("wingL", wings, ac, atm, -inner, 0.45f, 0f, a, s.incidence, -s.dihedral);
		SimAirfoil wingR = Foil("wingR", wings, ac, atm, inner, 0.45f, 0f, a, s.incidence, s.dihedral);
		SimAirfoil ailL = Foil("aileronL", wings, ac, atm, -outer, 0.6f, -0.05f, b, s.incidence - 1f, -s.dihedral);
		SimAirfoil ailR = Foil("aileronR", wings, ac, atm, outer, 0.6f, -0.05f, b, s.incidence - 1f, s.dihedral);
		GameObject tail = Make.Obj("tail", root);
		tail.AddComponent<SimNACA_plate>();
		// The tail surfaces sit 5 back at zero incidence. The fin takes the whole finArea and a 90
		// degree roll, so it stands upright.
		SimAirfoil eleL = Foil("elevatorL", tail, ac, atm, -0.8f, 0.9f, -5f, s.tailArea / 2f, 0f, 0f);
		SimAirfoil eleR = Foil("elevatorR", tail, ac, atm, 0.8f, 0.9f, -5f, s.tailArea / 2f, 0f, 0f);
		SimAirfoil rudder = Foil("fin", tail, ac, atm, 0f, 0.6f, -5f, s.finArea, 0f, 90f);

		SimAircraftControl control = root.AddComponent<SimAircraftControl>();
		control.aircraft = ac;
		control.ailLeft = ailL;
		control.ailRight = ailR;
		control.eleLeft = eleL;
		control.eleRight = eleR;
		control.rudder = rudder;
		// The inner wing foils act as spoilers on every type and as flaps only where hasFlap is
		// set. Without flaps, the flaps field is an empty array rather than null.
		control.spoilers = new[] { wingL, wingR };
		control.flaps = s.hasFlap ? new[] { wingL, wingR } : new SimAirfoil[0];
		control.hasFlap = s.hasFlap;
		PolarCurveModifier polar = root.AddComponent<PolarCurveModifier>();
		polar.aircraft = ac;
		// Adds the type's polar component by reflection and writes the shared PolarCurveModifier
		// into its public field polarModifier. A type without that field makes GetField return
		// null, and the call throws.
		if (s.polar != null) s.polar.GetField("polarModifier").SetValue(root.AddComponent(s.polar), polar);
		// HQ2512 is the only type with no polar component, so it gets its 20-entry table instead.
		// At 10 km/h per step the table runs to 190 km/h: 0.01 is added at 60 km/h, rising 0.01
		// per step to 0.14.
		if (s.cdOffsets != null) polar.cd_offsets = s.cdOffsets;

		// Control surfaces and gear are posed by the animation clips.
		GameObject model = Make.Obj("model", root);
		Animation anim = model.AddComponent<Animation>();
		// Adds six clips, each created with length 1 and registered under its own name.
		foreach (string clip in new[] { "elevator", "aileron", "rudder", "spoilers", "flaps", "gear" }) anim.AddClip(new AnimationClip(clip, 1f), clip);
		ControlStickAnimationMixing mixing = model.AddComponent<ControlStickAnimationMixing>();
		mixing.aircraft = ac;
		mixing.target = anim;
		mixing.aircraftControl = control;
		mixing.flaps = s.hasFlap;
		// The flex joints sit at x ±0.4 at wing height, each bound to its own inner-wing foil.
		// Only the right joint sets reverse.
		Flex(root, "wingJointL", -1f, wingL, false);
		Flex(root, "wingJointR", 1f, wingR, true);
		GameObject yaw = Make.Obj("yawString", root, 0f, 0.95f, 1.7f);
		SimYawString ys = yaw.AddComponent<SimYawString>();
		ys.aircraft = ac;
		// The yaw string is a chain of three segments, each parented to the one before and 0.03
		// behind it, so the tip ends 0.09 behind the base.
		ys.tString2 = Make.Obj("string2", yaw, 0f, 0f, -0.03f).transform;
		ys.tString3 = Make.Obj("string3", ys.tString2.gameObject, 0f, 0f, -0.03f).transform;
		ys.tString4 = Make.Obj("string4", ys.tString3.gameObject, 0f, 0f, -0.03f).transform;

		SimAutoPilot auto = root.AddComponent<SimAutoPilot>();
		auto.aircraft = ac;
		auto.control = control;
		auto.controlAnimation = mixing;
		SimRidgeLift ridge = root.AddComponent<SimRidgeLift>();
		ridge.aircraft = ac;
		ridge.terrainLayer = 1 << TerrainLayer;
		root.AddComponent<SimThermalLift>().aircraft = ac;
		root.AddComponent<AccelerometerCal>().control = control;
		root.AddComponent<StateSyncNET>();
		root.AddComponent<SnapOnTerrain>().offset = new Vector3(0f, -0.7f, 0f);
		root.AddComponent<ShowFlightData>();
		Radar radar = root.AddComponent<Radar>();
		radar.layerMask = (1 << ThermalLayer) | (1 << AircraftLayer);
		radar.arrowTexture = (Texture2D)Make.Tex("radarArrow");

		// Wheels: two mains with brakes and a nose wheel.
		Wheel(root, "wheelMainL", -0.6f, -0.3f, rb, ac, 24000f, true);
		Wheel(root, "wheelMainR", 0.6f, -0.3f, rb, ac, 24000f, true);
		// The mains sit at x ±0.6, 0.3 back, with a 24000 spring (damper 3600). The nose wheel
		// sits 1.6 ahead with a 9000 spring (damper 1350) and no brake.
		Wheel(root, "wheelNose", 0f, 1.6f, rb, ac, 9000f, false);

		// Winch hook ahead of and below the centre of mass, and the rope to the winch.
		Make.Obj("winchHook", root, 0f, -0.3f, 0.7f).tag = "PlayerWinchHook";
		// The rope starts at the hook's point, and its end starts at the rope's own origin.
		GameObject rope = Make.Obj("rope", root, 0f, -0.3f, 0.7f);
		RopeScript rs = rope.AddComponent<RopeScript>();
		rs.ropeEnd = Make.Obj("ropeEnd", rope).transform;
		rs.renderGO = Make.Obj("ropeRender", rope);
		rs.renderGO.AddComponent<MeshRenderer>();

		// Sounds.
		SimSoundEffectManager snd = root.AddComponent<SimSoundEffectManager>();
		snd.rigid = rb;
		snd.aircraft = ac;
		snd.aircraftControl = control;
		snd.animationMixer = mixing;
		// Only the two wind sounds loop; the other five sounds are not set to loop.
		snd.windINT = Source(root, "sndWindInt", "windInternal", 4f, true);
		snd.windEXT = Source(root, "sndWindExt", "windExternal", 4f, true);
		snd.flaps = Source(root, "sndFlaps", "flaps", 0.5f, false);
		snd.gear = Source(root, "sndGear", "gear", 1f, false);
		snd.stick = Source(root, "sndStick", "stick", 0.2f, false);
		snd.spoiler = Source(root, "sndSpoiler", "spoiler", 0.5f, false);
		snd.hook = Source(root, "sndHook", "hookRelease", 0.6f, false);

		Cockpit(root, ac, control);
		// Mount numbers 1 to 3 match the tags the main scene's cockpit, outside and wing-tip
		// cameras follow. The outside mount sits 20 back and 2 up from its pivot. The wing-tip
		// pivot sits 45% of span to the left, -7.65 for ASK21.
		Mount(root, 1, new Vector3(0f, 0.7f, 1.2f), Vector3.zero);
		Mount(root, 2, new Vector3(0f, 0.8f, -1f), new Vector3(0f, 2f, -20f));
		Mount(root, 3, new Vector3(-s.span * 0.45f, 0.7f, -0.3f), new Vector3(0.6f, 0.4f, -2f));

		RobotGliderPlayer robot = root.AddComponent<RobotGliderPlayer>();
		robot.aircraft = ac;
		robot.autoPilot = auto;
		// The compass is found by search, so Cockpit must run first, since it creates the only
		// Compass in this hierarchy.
		robot.compass = root.GetComponentInChildren<Compass>();
		robot.thermalLayerMask = 1 << ThermalLayer;
		return root;
	}

	/// <summary>
	/// Each call adds another box collider to the root, and together they make the Rigidbody's
	/// compound collider.
	/// </summary>
	static void Box(GameObject go, Vector3 center, Vector3 size) {
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.center = center;
		box.size = size;
	}

	/// <summary>An airfoil at a point: its area, incidence (nose up, degrees) and roll about the forward axis (dihedral; 90 stands a fin up).</summary>
	static SimAirfoil Foil(string name, GameObject parent, SimAircraft ac, SimAtmosphere atm, float x, float y, float z, float area, float incidence, float roll) {
		GameObject go = Make.Obj(name, parent, x, y, z);
		// Only the roll about the forward axis becomes a rotation. Incidence is not a rotation
		// here; it enters as alpha_trim.
		go.transform.localEulerAngles = new Vector3(0f, 0f, roll);
		SimAirfoil foil = go.AddComponent<SimAirfoil>();
		foil.aircraft = ac;
		foil.atmosphere = atm;
		foil.wingArea = area;
		// Incidence is stored with its sign flipped: ASK21's 7.5 degree wings get alpha_trim -7.5,
		// and its ailerons get -6.5.
		foil.alpha_trim = -incidence;
		return foil;
	}

	static void Flex(GameObject root, string name, float side, SimAirfoil airfoil, bool reverse) {
		GameObject joint = Make.Obj(name, root, side * 0.4f, 0.45f, 0f);
		SimWingFlex flex = joint.AddComponent<SimWingFlex>();
		flex.airfoil = airfoil;
		flex.wingJoint = Make.Obj("wingPanel", joint).transform;
		flex.reverse = reverse;
	}

	static void Wheel(GameObject root, string name, float x, float z, Rigidbody rb, SimAircraft ac, float spring, bool brake) {
		// Every wheel hangs at y -0.45 with radius 0.2 and 0.15 of suspension travel, and its
		// damper is 15% of its spring.
		GameObject go = Make.Obj(name, root, x, -0.45f, z);
		WheelCollider wc = go.AddComponent<WheelCollider>();
		wc.radius = 0.2f;
		wc.suspensionDistance = 0.15f;
		wc.suspensionSpring = new JointSpring { spring = spring, damper = spring * 0.15f };
		Make.Sound(go, "touchDown", 0.5f);
		go.AddComponent<AudioWillPause>();
		SuspensionAnimator sa = go.AddComponent<SuspensionAnimator>();
		sa.aircraft = ac;
		sa.wc = wc;
		sa.wheelRenderer = Make.Obj("wheelModel", go).transform;
		// Only braked wheels, which are the two mains, get a looping rolling sound and a
		// WheelBrake; the nose wheel stops here.
		if (!brake) return;
		sa.wheelSoundEffect = Source(go, "sndRolling", "rolling", 2f, true);
		WheelBrake wb = go.AddComponent<WheelBrake>();
		wb.myRigid = rb;
		wb.wc = wc;
	}

	/// <summary>
	/// Each sound gets its own child object with an AudioWillPause, and length is passed to
	/// Make.Sound unchanged.
	/// </summary>
	static AudioSource Source(GameObject parent, string name, string clip, float length, bool loop) {
		GameObject go = Make.Obj(name, parent);
		AudioSource src = Make.Sound(go, clip, length);
		src.loop = loop;
		go.AddComponent<AudioWillPause>();
		return src;
	}

	/// <summary>A camera pivot (turned and scaled by the zoom/pan pad) with the mount the scene's camera follows.</summary>
	static void Mount(GameObject root, int n, Vector3 pivot, Vector3 mount) {
		GameObject p = Make.Obj("CamPivot" + n, root, pivot);
		// Each tag equals its object's name, for example CamPivot2 and CamMount2 when n is 2.
		p.tag = "CamPivot" + n;
		p.AddComponent<CameraMountZoomPan>();
		Make.Obj("CamMount" + n, p, mount).tag = "CamMount" + n;
	}

	/// <summary>The instrument panel ahead of the cockpit camera: common instruments, and a metric and an imperial set.</summary>
	static void Cockpit(GameObject root, SimAircraft ac, SimAircraftControl control) {
		// The panel sits at z 1.9, ahead of the cockpit pivot at 1.2. The common instruments form
		// a row at x -0.25, -0.1, 0.05 and 0.2.
		GameObject panel = Make.Obj("panel", root, 0f, 0.45f, 1.9f);
		GameObject vario = Make.Obj("vario", panel, -0.25f, 0f, 0f);
		SimVario sv = vario.AddComponent<SimVario>();
		sv.myRigid = ac.myRigid;
		sv.aircraft = ac;
		sv.varioMinLift = 0.1f;
		sv.indicator = Needle(vario);
		// The vario tone loops, and an AudioWillPause sits on the same object.
		Make.Sound(vario, "varioTone", 0.5f).loop = true;
		vario.AddComponent<AudioWillPause>();

		GameObject ahi = Make.Obj("AHI", panel, -0.1f, 0f, 0f);
		AHI h = ahi.AddComponent<AHI>();
		h.ball = Make.Obj("ball", ahi);
		h.gyro = Make.Obj("gyro", ahi);
		h.gyro2 = Make.Obj("gyro2", ahi);
		GameObject compass = Make.Obj("compass", panel, 0.05f, 0f, 0f);
		Compass c = compass.AddComponent<Compass>();
		c.tAircraft = root.transform;
		c.tIndicator = Needle(compass);
		GameObject turn = Make.Obj("turnCoordinator", panel, 0.2f, 0f, 0f);
		TurnCoordinator tc = turn.AddComponent<TurnCoordinator>();
		tc.aircraft = ac;
		tc.tball = Make.Obj("ball", turn).transform;
		tc.tTurnIndicator = Needle(turn);
		GameObject chrono = Make.Obj("chronometer", panel, 0.3f, -0.1f, 0f);
		chrono.AddComponent<Chronometer>().textLCD = Make.Text("chronoLCD", chrono, 0f, 0f, 0f, "");

		InstrumentManager im = root.AddComponent<InstrumentManager>();
		// Both unit sets are built in full, each under its own child 0.1 above the common row, and
		// the manager holds one of each.
		im.ImperialInstruments = new[] { Set("instrumentsImperial", panel, ac, control, sv, true) };
		im.MetricInstruments = new[] { Set("instrumentsMetric", panel, ac, control, sv, false) };
	}

	static GameObject Set(string name, GameObject panel, SimAircraft ac, SimAircraftControl control, SimVario vario, bool imperial) {
		GameObject set = Make.Obj(name, panel, 0f, 0.1f, 0f);
		GameObject alt = Make.Obj("altimeter", set, -0.25f, 0f, 0f);
		ALT al = alt.AddComponent<ALT>();
		al.aircraft = ac;
		// These factors convert from metres and m/s: 3.28084 ft per m, 1.94384 kt per m/s, or 3.6
		// km/h per m/s.
		al.altConvFactor = imperial ? 3.28084f : 1f;
		al.indicator00 = Needle(alt);
		al.indicator000 = Needle(alt);
		al.indicator0000 = Needle(alt);
		GameObject asi = Make.Obj("airspeed", set, -0.1f, 0f, 0f);
		ASI sp = asi.AddComponent<ASI>();
		sp.aircraft = ac;
		sp.speedConvFact = imperial ? 1.94384f : 3.6f;
		// The imperial speed table has 13 entries (0 to 120 kt) and the metric one 23 (0 to 220
		// km/h). For example, 100 km/h is index 10, which gives 152 degrees.
		sp.objIndicator = Needle(asi).gameObject;
		// Needle degrees every 10 units: knots or km/h.
		sp.speedTable = imperial ? new[] { 0f, 10f, 30f, 60f, 95f, 130f, 165f, 200f, 230f, 260f, 285f, 305f, 320f }
			: new[] { 0f, 5f, 15f, 30f, 45f, 62f, 80f, 98f, 116f, 134f, 152f, 170f, 188f, 205f, 222f, 238f, 253f, 267f, 280f, 292f, 303f, 313f, 322f };
		GameObject vsi = Make.Obj("verticalSpeed", set, 0.05f, 0f, 0f);
		VSI vs = vsi.AddComponent<VSI>();
		vs.aircraft = ac;
		// Both full scales are in feet per minute: 1968.5 fpm equals 10 m/s, against 2000 fpm for
		// the imperial set.
		vs.maxSpeed_fpm = imperial ? 2000f : 1968.5f;
		vs.indicator = Needle(vsi);
		GameObject gps = Make.Obj("gps", set, 0.2f, 0f, 0f);
		GPSsimple g = gps.AddComponent<GPSsimple>();
		g.aircraft = ac;
		// Creates a single turn-point slot, left empty here.
		g.turnPoints = new Transform[1];
		// These factors convert metres to nautical miles or kilometres, and each goes with its
		// matching unit label.
		g.distConvFact = imperial ? 0.000539957f : 0.001f;
		g.distUnit = imperial ? "nm" : "km";
		g.textTrack = Make.Text("gpsTrack", gps, 0f, 0.03f, 0f, "");
		g.textTP = Make.Text("gpsWaypoint", gps, 0f, 0.01f, 0f, "");
		g.textDist = Make.Text("gpsDistance", gps, 0f, -0.01f, 0f, "");
		g.textBrg = Make.Text("gpsBearing", gps, 0f, -0.03f, 0f, "");
		HUD hud = set.AddComponent<HUD>();
		hud.simAircraft = ac;
		hud.simControl = control;
		hud.simVario = vario;
		// Only the metric set overrides the HUD; the imperial set keeps the HUD's own default
		// units and factors.
		if (!imperial) {
			hud.altUnit = "m";
			hud.speedUnit = "km/h";
			hud.varioSpeedUnit = "m/s";
			hud.altConvFactor = 1f;
			hud.speedConvFactor = 3.6f;
			hud.varioConvFactor = 1f;
		}
		return set;
	}

	/// <summary>
	/// Each needle is a bare child named needle at the instrument's origin, and the altimeter gets
	/// three of them.
	/// </summary>
	static Transform Needle(GameObject instrument) {
		return Make.Obj("needle", instrument).transform;
	}
}
