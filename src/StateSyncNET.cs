/*
 * Keeps a bit field of aircraft state, with landing gear up in bit 0, which PlayerManagerNET
 * streams to remote copies. On observers, every three seconds it shows either the gear-down or the
 * gear-up model to match that bit.
 */
using UnityEngine;

public class StateSyncNET : MonoBehaviour
{
	private const int LANDING_GEAR = 1;

	public bool isObserver;

	public GameObject observerLandingGear;

	public GameObject observerLandingGearUp;

	public int state;

	private void Start()
	{
		InvokeRepeating("SlowUpdate", 0f, 3f);
	}

	private void LandingGearUp(bool isUp)
	{
		if (isUp)
		{
			state |= LANDING_GEAR;
		}
		else
		{
			// Masking with 254 clears bit 0 and also every bit above bit 7; for example, 3 becomes
			// 2.
			state &= 254;
		}
	}

	private void SlowUpdate()
	{
		if (!isObserver)
		{
			return;
		}
		// A clear bit shows the gear-down model. The null checks let either model be left
		// unassigned.
		if ((state & LANDING_GEAR) == 0)
		{
			if (observerLandingGear)
			{
				observerLandingGear.SetActive(true);
			}
			if (observerLandingGearUp)
			{
				observerLandingGearUp.SetActive(false);
			}
		}
		else
		{
			if (observerLandingGear)
			{
				observerLandingGear.SetActive(false);
			}
			if (observerLandingGearUp)
			{
				observerLandingGearUp.SetActive(true);
			}
		}
	}
}
