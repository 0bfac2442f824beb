/*
 * Announces Photon players joining or leaving by broadcasting a showText message with the player's
 * name to this object and its children.
 */
using UnityEngine;

public class RoomManagerNET : MonoBehaviour
{
	private void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
	{
		Debug.Log("OnPhotonPlayerConnected");
		BroadcastMessage("showText", newPlayer.name + " has joined.");
	}

	private void OnPhotonPlayerDisconnected(PhotonPlayer leftPlayer)
	{
		Debug.Log("OnPhotonPlayerDisconnected");
		BroadcastMessage("showText", leftPlayer.name + " has left.");
	}
}
