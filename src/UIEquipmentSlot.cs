using UnityEngine;

/// <summary>
/// Equipment slot.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	public InvEquipment equipment;
	public InvBaseItem.Slot slot;

	/// <summary>
	/// Inventory slot determines the item's icon.
	/// </summary>

	protected override InvGameItem observedItem
	{
		get
		{
			// Without an equipment target, the slot shows empty.
			return (equipment != null) ? equipment.GetItem(slot) : null;
		}
	}

	/// <summary>
	/// Attempt to equip the specified item.
	/// </summary>

	protected override InvGameItem Replace(InvGameItem item)
	{
		// Without equipment, the offered item is handed back unchanged.
		return (equipment != null) ? equipment.Replace(slot, item) : item;
	}
}
