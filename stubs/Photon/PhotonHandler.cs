// Stand-in for Photon PUN's hidden PhotonMono object: each frame it hands incoming messages to PhotonNetwork, streams the views and sends what is queued.
using UnityEngine;

internal class PhotonHandler : MonoBehaviour {
	void Update() {
		// a handler left over from before PhotonNetwork.Reset goes away
		if (PhotonNetwork.handler != this) {
			Destroy(gameObject);
			return;
		}
		PhotonNetwork.Update();
	}
}
