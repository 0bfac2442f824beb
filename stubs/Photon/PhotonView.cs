// Stand-in for Photon PUN's PhotonView: an object's network identity (view ID, owner, instantiation data), its observed component and its RPCs.
using UnityEngine;

public class PhotonView : MonoBehaviour {
	/// <summary>The component whose OnPhotonSerializeView the owner streams to the others.</summary>
	public Component observed;

	/// <summary>The ID of a view placed in a scene (Unity's editor gives it, 1 to 999); 0 on prefabs.</summary>
	public int sceneViewID;

	internal int instantiatedID;
	internal int ownerId;	// 0: a scene object, controlled by the master client
	internal object[] data;

	internal int ID {
		get { return instantiatedID != 0 ? instantiatedID : sceneViewID; }
	}

	public PhotonViewID viewID {
		get { return new PhotonViewID(ID); }
	}

	public bool isMine {
		get { return ownerId == 0 ? PhotonNetwork.isMasterClient : ownerId == PhotonNetwork.player.ID; }
	}

	/// <summary>The owning player; null for scene objects and once the owner has left.</summary>
	public PhotonPlayer owner {
		get { return ownerId == 0 ? null : PhotonNetwork.FindPlayer(ownerId); }
	}

	/// <summary>The data passed to PhotonNetwork.Instantiate, on every client.</summary>
	public object[] instantiationData {
		get { return data; }
	}

	public void RPC(string methodName, PhotonTargets target, params object[] parameters) {
		PhotonNetwork.RPC(this, methodName, target, parameters);
	}
}

/// <summary>The view's number: owner ID * 1000 + n, or below 1000 for scene objects.</summary>
public class PhotonViewID {
	readonly int id;

	internal PhotonViewID(int id) {
		this.id = id;
	}

	public int ID {
		get { return id; }
	}
}
