// Stand-in for Photon PUN's Photon.MonoBehaviour: a script base class with a shortcut to its object's PhotonView.
namespace Photon {
	public class MonoBehaviour : UnityEngine.MonoBehaviour {
		public PhotonView photonView {
			get { return GetComponent<PhotonView>(); }
		}
	}
}
