using UnityEngine;

public class DisplayVersion : MonoBehaviour {

	public TextMesh txtVersionDisplay;
	// Use this for initialization
	void Start () {
		// The version text is set once at start.
		txtVersionDisplay.text = Utils.gameVersion;
	}
}
