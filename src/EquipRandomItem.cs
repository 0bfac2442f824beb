using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Example script showing how to assign an inventory item to some equipment slot.
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick()
	{
		if (equipment == null) return;

		// First database is the key point - selecting 'database' by ID.
		List<InvBaseItem> items = InvDatabase.list[0].items;

		// Exit if there are no items to work with.
		if (items.Count == 0) return;

		int maxQuality = 12;

		// Pick a random inventory item
		int index = Random.Range(0, items.Count);
		// The list index is passed on as the item's ID.
		InvBaseItem baseItem = items[index];

		InvGameItem invItem = new InvGameItem(index, baseItem);
		// The integer Range excludes its maximum, so quality falls in 0–11.
		invItem.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);
		invItem.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);

		// Equip the item
		equipment.Equip(invItem);
	}
}
