// Stand-in for NGUI's UICheckbox: holds whether the box is ticked; the settings panels read it each frame.
using UnityEngine;

public class UICheckbox : MonoBehaviour {
	public bool isChecked;
}
