using UnityEngine;

/// <summary>
/// Storage slot.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	public UIItemStorage storage;
	/// <summary>
	/// Index into storage.
	/// </summary>
	public int slot = 0;

	/// <summary>
	/// Storage slot and storage determine the item's icon.
	/// </summary>

	protected override InvGameItem observedItem
	{
		get
		{
			// Without storage, the slot shows empty.
			return (storage != null) ? storage.GetItem(slot) : null;
		}
	}

	/// <summary>
	/// Attempt to equip the specified item.
	/// </summary>

	protected override InvGameItem Replace (InvGameItem item)
	{
		// Without storage, the offered item is handed back unchanged.
		return (storage != null) ? storage.Replace(slot, item) : item;
	}
}
