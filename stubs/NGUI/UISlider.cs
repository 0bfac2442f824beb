// Stand-in for NGUI's UISlider: holds the slider's position, 0..1; the settings panels read it each frame.
using UnityEngine;

public class UISlider : MonoBehaviour {
	[SerializeField] float mValue;

	/// <summary>The thumb's position, clamped to 0..1.</summary>
	public float sliderValue {
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}
