// Stand-in for NGUI's UIButtonMessage: a click sends a message to a target object.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour {
	/// <summary>Receiver of the message; this button's own object when none.</summary>
	public GameObject target;
	public string functionName;

	void OnClick() {
		if (!enabled || string.IsNullOrEmpty(functionName)) return;
		GameObject go = target != null ? target : gameObject;
		// The button itself goes along, for receivers that take it.
		go.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
