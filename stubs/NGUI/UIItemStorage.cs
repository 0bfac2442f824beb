// Stand-in for NGUI's UIItemStorage: a bag of items kept by index.
using System.Collections.Generic;
using UnityEngine;

public class UIItemStorage : MonoBehaviour {
	List<InvGameItem> mItems = new List<InvGameItem>();

	/// <summary>The item at that index, or null.</summary>
	public InvGameItem GetItem(int slot) {
		return slot >= 0 && slot < mItems.Count ? mItems[slot] : null;
	}

	/// <summary>Puts the item (or nothing) at that index and returns what was there; a negative index hands the item back.</summary>
	public InvGameItem Replace(int slot, InvGameItem item) {
		if (slot < 0) return item;
		while (mItems.Count <= slot) mItems.Add(null);
		InvGameItem prev = mItems[slot];
		mItems[slot] = item;
		return prev;
	}
}
