// Stand-in for NGUI's InvGameItem: one item a character owns, made from a base item with a quality and a level.
using UnityEngine;

public class InvGameItem {
	/// <summary>How well the item was made, worst first (12 grades).</summary>
	public enum Quality {
		Ruined,
		Chipped,
		Faded,
		Common,
		Sound,
		Fine,
		Keen,
		Choice,
		Rare,
		Noble,
		Mythic,
		Peerless,
	}

	readonly int mID;
	readonly InvBaseItem mBaseItem;

	public Quality quality = Quality.Common;
	public int itemLevel = 1;

	public InvGameItem(int id, InvBaseItem baseItem) {
		mID = id;
		mBaseItem = baseItem;
	}

	/// <summary>The ID the item was made with.</summary>
	public int id {
		get { return mID; }
	}

	public InvBaseItem baseItem {
		get { return mBaseItem; }
	}

	/// <summary>Shown name: quality, base name and level, e.g. "Keen Sword (level 7)".</summary>
	public string name {
		get {
			if (mBaseItem == null) return null;
			return quality + " " + mBaseItem.name + " (level " + itemLevel + ")";
		}
	}
}
