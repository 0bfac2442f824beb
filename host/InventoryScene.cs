// The host's `inventory` scene: the NGUI inventory example scripts with an item database, a character with attachment points, a random-item button, equipment slots and a bag.
using UnityEngine;

/// <summary>
/// Builds the inventory objects in dependency order: models, database, equipment, slots, then the
/// bag. Each step takes references to objects made before it.
/// </summary>
public static class InventoryScene {
	static readonly string[] slotNames = { "Head", "MainHand", "OffHand" };

	public static void Build() {
		// Blank models, as prefab assets the attachment points clone.
		Engine.buildingAssets = true;
		GameObject[] models = { new GameObject("HelmetModel"), new GameObject("SwordModel"), new GameObject("AxeModel"), new GameObject("ShieldModel") };
		Engine.buildingAssets = false;

		InvDatabase db = new GameObject("ItemDatabase").AddComponent<InvDatabase>();
		// Ids 0 to 3 equal the list positions, and the bag's db.items[3], the Shield, relies on
		// that.
		db.items.Add(Item(0, "Helmet", InvBaseItem.Slot.Head, 1, 5, models[0]));
		db.items.Add(Item(1, "Sword", InvBaseItem.Slot.MainHand, 10, 20, models[1]));
		db.items.Add(Item(2, "Axe", InvBaseItem.Slot.MainHand, 7, 9, models[2]));
		db.items.Add(Item(3, "Shield", InvBaseItem.Slot.OffHand, 2, 4, models[3]));

		GameObject hero = new GameObject("Hero");
		InvEquipment eq = hero.AddComponent<InvEquipment>();
		foreach (string slot in slotNames) {
			// Enum.Parse needs each slot name to match an InvBaseItem.Slot member exactly, or it
			// throws.
			Make.Obj(slot + "Point", hero).AddComponent<InvAttachmentPoint>().slot = Slot(slot);
		}
		// 99 is no item: logged and skipped.
		hero.AddComponent<EquipItems>().itemIDs = new[] { 0, 1, 99 };

		new GameObject("EquipRandomButton").AddComponent<EquipRandomItem>().equipment = eq;

		foreach (string slot in slotNames) {
			GameObject go = new GameObject("Slot" + slot);
			UIEquipmentSlot es = go.AddComponent<UIEquipmentSlot>();
			es.equipment = eq;
			es.slot = Slot(slot);
			es.label = go.AddComponent<UILabel>();
		}

		UIItemStorage bag = new GameObject("Bag").AddComponent<UIItemStorage>();
		// Puts a level-3 Shield in bag slot 0, before the slot objects that display the bag exist.
		bag.Replace(0, new InvGameItem(3, db.items[3]) { itemLevel = 3 });
		// Storage slots 0 to 2 all point at this same bag.
		for (int i = 0; i < 3; i++) {
			GameObject go = new GameObject("Bag" + i);
			UIStorageSlot ss = go.AddComponent<UIStorageSlot>();
			ss.storage = bag;
			ss.slot = i;
			ss.label = go.AddComponent<UILabel>();
		}
	}

	static InvBaseItem.Slot Slot(string name) {
		return (InvBaseItem.Slot)System.Enum.Parse(typeof(InvBaseItem.Slot), name);
	}

	static InvBaseItem Item(int id, string name, InvBaseItem.Slot slot, int minLevel, int maxLevel, GameObject model) {
		return new InvBaseItem { id16 = id, name = name, slot = slot, minItemLevel = minLevel, maxItemLevel = maxLevel, attachment = model };
	}
}
