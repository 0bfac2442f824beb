/*
 * Animates one landing gear wheel. Each frame it spins the renderer from the WheelCollider's rpm
 * and, while the wheel is grounded, scales the rolling sound with forward ground speed. It plays
 * this object's AudioSource once at each touchdown.
 */
using UnityEngine;

public class SuspensionAnimator : MonoBehaviour
{
	public SimAircraft aircraft;

	public WheelCollider wc;

	public float wheelRadius = 0.17f;

	public float spinDirection = -1f;

	public Transform wheelRenderer;

	private WheelHit wheelhit;

	private Vector3 orgLocalPos;

	private bool isTouchDown;

	public AudioSource wheelSoundEffect;

	private void Start()
	{
		orgLocalPos = wheelRenderer.localPosition;
	}

	private void Update()
	{
		wheelRenderer.RotateAroundLocal(Vector3.right, spinDirection * wc.rpm / 360f);
		if (wc.GetGroundHit(out wheelhit))
		{
			if (wheelSoundEffect)
			{
				// Volume rises at 0.025 per unit of ground speed, so a speed of 40 gives full
				// volume 1.0.
				wheelSoundEffect.volume = aircraft.fwdGndspeed * 0.025f;
			}
			// isTouchDown latches, so the touchdown sound plays once per ground contact and resets
			// only after the wheel leaves the ground.
			if (!isTouchDown)
			{
				isTouchDown = true;
				GetComponent<AudioSource>().Play();
			}
		}
		else
		{
			if (wheelSoundEffect)
			{
				wheelSoundEffect.volume = 0f;
			}
			// While airborne, the renderer returns to the local position recorded in Start.
			wheelRenderer.localPosition = orgLocalPos;
			isTouchDown = false;
		}
	}
}
