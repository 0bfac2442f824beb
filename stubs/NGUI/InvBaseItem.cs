// Stand-in for NGUI's InvBaseItem: one kind of item in an item database (its slot, level range and model).
using System;
using UnityEngine;

[Serializable]
public class InvBaseItem {
	/// <summary>Where an item is worn; None cannot be equipped.</summary>
	public enum Slot {
		None,
		Head,
		Neck,
		Body,
		Hands,
		Feet,
		MainHand,
		OffHand,
	}

	/// <summary>Number of the item within its database (the low 16 bits of a full item ID).</summary>
	public int id16;
	public string name;
	public Slot slot = Slot.None;
	public int minItemLevel = 1;
	public int maxItemLevel = 50;
	/// <summary>Model put on the attachment points of the slot when equipped.</summary>
	public GameObject attachment;
}
