using UnityEngine;

/// <summary>
/// Sets up a networked wind object: clients that did not create it parent it under the WindManager
/// object, copy the wind settings from the instantiation data and report the direction.
/// </summary>
public class WindObjectNET : Photon.MonoBehaviour {
	public SimWind simWind;
	public bool isRemote;

	void OnPhotonInstantiate(PhotonMessageInfo info)
	{
		isRemote = !photonView.isMine;

		if(isRemote)
		{
			GameObject windManager = GameObject.FindGameObjectWithTag("WindManager");
			gameObject.transform.parent = windManager.transform;

			object[] instantiationData = photonView.instantiationData;
			simWind.windDir = (SimWind.WindDirection)instantiationData[0];
			simWind.vWindMax = (float) instantiationData[1];
			simWind.vWindMin = (float)instantiationData[2];

			SendMessageUpwards("WindGenerated",simWind.windDir);
		}

		// Appending the view id gives each instance a distinct name.
		gameObject.name = gameObject.name+photonView.viewID.ID;
	}
}
