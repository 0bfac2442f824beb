// The host's network prefabs under Resources, as the Unity project holds them: each aircraft's network player (glider_*_net) with its observer, and the PhotonViews of the thermal and wind prefabs.
using UnityEngine;

public static class NetPrefabs {
	/// <summary>After Prefabs.Register: the gliders, thermal and wind are there.</summary>
	public static void Register() {
		foreach (Gliders.Spec s in Gliders.Types) {
			GameObject player = (GameObject)Resources.Load("Prefabs/Aircrafts/glider_" + s.name + "_player");
			Resources.Register("glider_" + s.name + "_net", Net(s, player, Observer(s)));
		}

		// Thermals and wind are the room's scene objects, made by the master client.
		GameObject thermal = (GameObject)Resources.Load("thermal");
		thermal.AddComponent<PhotonView>();
		thermal.AddComponent<ThermalObjectNET>();
		GameObject wind = (GameObject)Resources.Load("wind");
		wind.AddComponent<PhotonView>();
		wind.AddComponent<WindObjectNET>().simWind = wind.GetComponent<SimWind>();
	}

	/// <summary>The pilot's network object: it makes the player's glider on its owner's phone and an observer on the others, and streams the glider's state.</summary>
	static GameObject Net(Gliders.Spec s, GameObject player, GameObject observer) {
		GameObject root = Make.Obj("glider_" + s.name + "_net", null);
		PlayerManagerNET pm = root.AddComponent<PlayerManagerNET>();
		pm.playerPrefab = player;
		pm.obsrvrPrefab = observer;
		root.AddComponent<PhotonView>().observed = pm;
		return root;
	}

	/// <summary>The other pilots' glider: body and gear only, moved by its PlayerManagerNET; on the aircraft layer for the radar, not tagged Player.</summary>
	static GameObject Observer(Gliders.Spec s) {
		GameObject root = Make.Obj("glider_" + s.name + "_observer", null);
		root.layer = Gliders.AircraftLayer;
		Rigidbody rb = root.AddComponent<Rigidbody>();
		rb.mass = s.mass;
		rb.useGravity = false;
		// one box round it all, so that the radar marks it once
		root.AddComponent<BoxCollider>().size = new Vector3(s.span, 0.8f, 6.5f);
		GameObject model = Make.Obj("model", root);
		model.AddComponent<MeshRenderer>().material = Make.Mat("glider_" + s.name);
		root.AddComponent<OwnerInfo>();
		StateSyncNET sync = root.AddComponent<StateSyncNET>();
		sync.isObserver = true;
		sync.observerLandingGear = Make.Obj("gearDown", model, 0f, -0.45f, 0f);
		sync.observerLandingGearUp = Make.Obj("gearUp", model, 0f, -0.3f, 0f);
		sync.observerLandingGearUp.SetActive(false);
		return root;
	}
}
