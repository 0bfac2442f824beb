// Stand-in for NGUI's UIItemSlot: base of the equipment and storage slots; a click swaps the item on the cursor with the slot's.
using UnityEngine;

public abstract class UIItemSlot : MonoBehaviour {
	static InvGameItem mDraggedItem;

	static UIItemSlot() {
		// The cursor starts empty on each fresh start of the player.
		Engine.Resetting += () => mDraggedItem = null;
	}

	/// <summary>The item held on the cursor, or null.</summary>
	public static InvGameItem draggedItem {
		get { return mDraggedItem; }
	}

	/// <summary>Optional label that shows the slot's item name (empty when the slot is empty).</summary>
	public UILabel label;

	/// <summary>The item the slot shows.</summary>
	protected abstract InvGameItem observedItem { get; }

	/// <summary>Puts the item (or nothing) in the slot; returns what the slot held, or the item when refused.</summary>
	protected abstract InvGameItem Replace(InvGameItem item);

	void OnClick() {
		// Put down what is held and pick up what was there; a refused item stays on the cursor.
		mDraggedItem = Replace(mDraggedItem);
	}

	void Update() {
		if (label == null) return;
		InvGameItem item = observedItem;
		label.text = item != null ? item.name : "";
	}
}
