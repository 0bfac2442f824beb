using UnityEngine;

/// <summary>
/// applies the network instantiation values (scale, updraft speed) on remote clients
/// </summary>
public class ThermalObjectNET : Photon.MonoBehaviour{
	public bool isRemote = false;
	
	/// <summary>
	/// The creating client already set scale and speed in GenerateThermals. Only remote copies
	/// apply them here from the instantiation data. This needs an object tagged ThermalManager in
	/// the scene.
	/// </summary>
	void OnPhotonInstantiate(PhotonMessageInfo info){
		isRemote = !photonView.isMine;
		if(isRemote){
			GameObject thermalManager = GameObject.FindGameObjectWithTag("ThermalManager");
			gameObject.transform.parent = thermalManager.transform;
			object[] args = photonView.instantiationData;
			transform.localScale = (Vector3) args[0];
			BroadcastMessage("SetUpDraftSpeed",(float)args[1]);
			BroadcastMessage("SetVisual", false);
		}
		// Appending the view ID keeps the names of networked thermals unique.
		gameObject.name = gameObject.name+photonView.viewID.ID;
	}
}
