/*
 * Holds two private string fields for an app key and secret and does nothing on start.
 */
using UnityEngine;

public class PushNotification : MonoBehaviour
{
	private string UrbanAirshipAppKey = "YOUR_APP_KEY";

	private string UrbanAirshipSecret = "YOUR_APP_SECRET";

	private void Start()
	{
	}
}
