/*
 * Holds references to a UI camera, a HUD object and a player object; it defines no behaviour.
 */
using UnityEngine;

public class ScreenShot : MonoBehaviour
{
	public Camera uiCamera;

	public GameObject goHUDs;

	private GameObject player;
}
