// The host's NGUI hand: clicks, slides, ticks and picks on the NGUI widgets, and prints the active ones.
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Widgets {
	public static void Click(GameObject go) {
		// A null object, as Phone.Named returns for an unknown name, or an object without an
		// OnClick receiver, makes this do nothing rather than fail.
		if (go != null) go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

	public static void Slide(GameObject go, float value) {
		UISlider slider = go != null ? go.GetComponent<UISlider>() : null;
		// The value goes straight into sliderValue without a drag, so the slider's own change
		// handling is what the panel controllers see.
		if (slider != null) slider.sliderValue = value;
	}

	public static void Check(GameObject go, bool on) {
		UICheckbox box = go != null ? go.GetComponent<UICheckbox>() : null;
		if (box != null) box.isChecked = on;
	}

	public static void Pick(GameObject go, string item) {
		UIPopupList list = go != null ? go.GetComponent<UIPopupList>() : null;
		// An item not in the list, such as a misspelt "TEXTURE RES MED", leaves the selection as
		// it was.
		if (list != null && list.items.Contains(item)) list.selection = item;
	}

	public static void Show(StringBuilder sb) {
		foreach (Object o in Object.FindObjectsOfType(typeof(UILabel))) sb.AppendLine("  label " + o.name + ": " + ((UILabel)o).text);
		// Slider values print with two decimals in the invariant culture, so 0.5 shows as "0.50".
		foreach (Object o in Object.FindObjectsOfType(typeof(UISlider))) sb.AppendLine("  slider " + o.name + ": " + ((UISlider)o).sliderValue.ToString("0.00", CultureInfo.InvariantCulture));
		foreach (Object o in Object.FindObjectsOfType(typeof(UICheckbox))) sb.AppendLine("  checkbox " + o.name + ": " + (((UICheckbox)o).isChecked ? "on" : "off"));
		foreach (Object o in Object.FindObjectsOfType(typeof(UIPopupList))) sb.AppendLine("  popup " + o.name + ": " + ((UIPopupList)o).selection);
		// The cursor line appears only while an item slot has something being dragged.
		if (UIItemSlot.draggedItem != null) sb.AppendLine("  cursor: " + UIItemSlot.draggedItem.name);
		foreach (Object o in Object.FindObjectsOfType(typeof(UIButtonMessage))) sb.AppendLine("  button " + o.name);
	}
}
