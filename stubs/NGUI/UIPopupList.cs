// Stand-in for NGUI's UIPopupList: the choices of a drop-down list and the one shown.
using System.Collections.Generic;
using UnityEngine;

public class UIPopupList : MonoBehaviour {
	/// <summary>The choices, in the order the list opens with.</summary>
	public List<string> items = new List<string>();

	/// <summary>The choice shown; the settings panels read it each frame.</summary>
	public string selection;
}
