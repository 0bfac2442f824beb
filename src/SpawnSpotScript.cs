/*
 * Holds a reference to a SimWinchLaunch and defines no behaviour.
 */
using UnityEngine;

public class SpawnSpotScript : MonoBehaviour
{
	public SimWinchLaunch winchLauncher;
}
