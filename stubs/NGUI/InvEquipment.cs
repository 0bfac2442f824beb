// Stand-in for NGUI's InvEquipment: what a character wears, one item a slot; equipping puts the item's model on the attachment points of its slot.
using System;
using UnityEngine;

public class InvEquipment : MonoBehaviour {
	InvGameItem[] mItems;

	/// <summary>Puts the item in its own slot; returns what was there, or the item itself when it can't be worn.</summary>
	public InvGameItem Equip(InvGameItem item) {
		if (item == null) return null;
		if (item.baseItem == null) return item;
		return Replace(item.baseItem.slot, item);
	}

	/// <summary>Puts the item (or nothing) in that slot and returns what was there; an item of another slot is handed back.</summary>
	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item) {
		if (slot == InvBaseItem.Slot.None) return item;
		if (item != null && (item.baseItem == null || item.baseItem.slot != slot)) return item;
		if (mItems == null) mItems = new InvGameItem[Enum.GetValues(typeof(InvBaseItem.Slot)).Length];
		InvGameItem prev = mItems[(int)slot];
		mItems[(int)slot] = item;
		// Swap the model on every attachment point of the slot.
		GameObject model = item != null ? item.baseItem.attachment : null;
		foreach (InvAttachmentPoint ap in GetComponentsInChildren<InvAttachmentPoint>()) {
			if (ap.slot == slot) ap.Attach(model);
		}
		return prev;
	}

	/// <summary>The item worn in that slot, or null.</summary>
	public InvGameItem GetItem(InvBaseItem.Slot slot) {
		if (mItems == null || slot == InvBaseItem.Slot.None) return null;
		return mItems[(int)slot];
	}
}
