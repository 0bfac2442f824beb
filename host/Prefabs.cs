// The host's prefabs under Resources, as the Unity project holds them: terrains, gliders, and the thermal, cloud and wind objects the flight scene's managers instantiate.
using UnityEngine;

public static class Prefabs {
	public static void Register() {
		Terrains.Register();
		Gliders.Register();

		GameObject cloud = Make.Obj("cloud", null);
		cloud.AddComponent<MeshFilter>();
		cloud.AddComponent<MeshRenderer>().material = Make.Mat("cloud");
		Resources.Register("cloud", cloud);

		// A thermal: a unit column scaled by its manager, on the thermal layer, a trigger the glider flies into.
		GameObject thermal = Make.Obj("thermal", null);
		thermal.layer = Gliders.ThermalLayer;
		thermal.AddComponent<BoxCollider>().isTrigger = true;
		thermal.AddComponent<MeshRenderer>().material = Make.Mat("thermal");
		thermal.AddComponent<SimThermal>().cloudPrefabs = new[] { cloud };
		Resources.Register("thermal", thermal);

		GameObject wind = Make.Obj("wind", null);
		wind.AddComponent<SimWind>();
		Resources.Register("wind", wind);
	}
}
