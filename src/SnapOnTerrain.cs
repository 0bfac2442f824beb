/*
 * Drops this object onto the first collider straight below it, at start and on each GameRestart
 * message, placing it at the hit point minus offset. If nothing is hit, it stays where it is.
 */
using UnityEngine;

public class SnapOnTerrain : MonoBehaviour
{
	public Vector3 offset;

	private void Start()
	{
		SnapOn();
	}

	private void GameRestart()
	{
		SnapOn();
	}

	private void SnapOn()
	{
		RaycastHit hitInfo;
		if (Physics.Raycast(transform.position, Vector3.down, out hitInfo))
		{
			transform.position = hitInfo.point - offset;
		}
	}
}
