using UnityEngine;

/// <summary>
/// Shakes a camera by moving its viewport rect back and forth each frame with a shrinking offset,
/// and can pass every shake request on to a second camera. Duration is compared with a count of
/// Update calls, not with seconds.
/// </summary>
public class cameraShaking : MonoBehaviour
{
	float magnitude;
	float counter = 0;
	float shakeDuration = 0;
	bool vib;
	public float maxMagnitude = 1;
	public cameraShaking secondShakeCamera;
	public bool shakeX=true;
	public bool shakeY=false;

	
	// Update is called once per frame
	 void Update ()
	{
		// A stored value of 0 turns shaking off, and a missing key also reads as 0.
		if (PlayerPrefs.GetInt("CameraShakingEffect") == 0)
			return;

		if(counter < shakeDuration)
		{
			float magx = 0;
			float magy = 0;
			if(vib)
			{
				if(shakeX)
					magx = magnitude;
				if(shakeY)
					magy = magnitude;
				vib = false;
			}
			else{
				if(shakeX)
					magx = -magnitude;
				if(shakeY)
					magy = -magnitude;
				vib = true;
			}
			// The offset alternates sign each frame and shrinks by a factor of 1.1: 0.1, then
			// about -0.091, then 0.083.
			camera.rect = new Rect(0 + magx, 0 + magy, 1 + magx, 1 + magy);
			counter++;
			magnitude = magnitude/1.1f;
		}
		else
			{
			// Once the count is reached, the rect returns to full screen.
			counter = 0;
			shakeDuration = 0;
			camera.rect = new Rect(0, 0,1,1);
		}
	}
	public void ShakeCameraInOneSecond(float mag)
	{
		if(secondShakeCamera)
		secondShakeCamera.ShakeCameraInOneSecond(mag);
		magnitude = mag;
		shakeDuration = 1;
	}
	public void ShakeCamera(float duration)
	{
		if(secondShakeCamera)
		secondShakeCamera.ShakeCamera(duration);
		magnitude = maxMagnitude;
		shakeDuration = duration;
	}
	public void ShakeCameraX(float duration, float mag)
	{
		shakeX = true;
		shakeY = false;
		if(secondShakeCamera)
			secondShakeCamera.ShakeCameraX(duration, mag);
		magnitude = mag;
		shakeDuration = duration;
	}
	public void ShakeCameraY(float duration, float mag)
	{
		shakeX = false;
		shakeY = true;
		if(secondShakeCamera)
			secondShakeCamera.ShakeCameraY(duration, mag);
		magnitude = mag;
		shakeDuration = duration;
	}
	public void ShakeCameraXY(float duration, float mag)
	{
		shakeX = true;
		shakeY = true;
		if(secondShakeCamera)
			secondShakeCamera.ShakeCameraXY(duration, mag);
		magnitude = mag;
		shakeDuration = duration;
	}
}
