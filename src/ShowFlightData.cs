/*
 * Draws red debug labels for altitude above sea level in feet, speed in knots and heading in
 * degrees.
 */
using UnityEngine;

public class ShowFlightData : MonoBehaviour
{
	public Transform seaLevel;

	private void OnGUI()
	{
		if (seaLevel == null)
		{
			// The first call only looks up the sea level object and draws nothing that frame.
			seaLevel = GameObject.FindGameObjectWithTag("SeaLevel").transform;
			return;
		}
		float speed = GetComponent<Rigidbody>().velocity.magnitude;
		float kmh = speed * 3.6f;
		float y = transform.position.y - seaLevel.position.y;
		GUI.color = Color.red;
		GUI.Label(new Rect(0f, 50f, 200f, 100f), Mathf.Round(y * 3.28084f) + " ft");
		// Converts m/s to km/h, then to mph, then to knots. For example, 10 m/s gives about 19
		// kts.
		GUI.Label(new Rect(0f, 200f, 200f, 100f), Mathf.Round(kmh * 0.6213712f * 0.86897624f) + " kts");
		GUI.Label(new Rect(0f, 250f, 200f, 100f), Mathf.Round(transform.eulerAngles.y) + " degree");
	}
}
