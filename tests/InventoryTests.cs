// The NGUI inventory example scripts, through the host's `inventory` scene.
using UnityEngine;
using Xunit;

public class InventoryTests {
	/// <summary>
	/// Names the first thing attached under Hero's point, or "" when it holds nothing; a missing
	/// point makes t null and the call throws.
	/// </summary>
	static string Model(string point) {
		Transform t = GameObject.Find("Hero").transform.Find(point);
		return t.childCount == 0 ? "" : t.GetChild(0).name;
	}

	[Fact]
	public void EquipItemsEquipsKnownIdsAttachesModelsAndRemovesItself() {
		using (Game game = new Game("inventory")) {
			string printed = game.Run("wait 0.1", "show");
			// Item id 99 is unknown, so it is warned about and skipped while the rest equip; the
			// patterns allow helmet levels 1 to 5 and sword levels 10 to 20.
			Assert.Contains("warning: Can't resolve the item ID of 99", printed);
			Assert.Matches(@"label SlotHead: \w+ Helmet \(level [1-5]\)", printed);
			Assert.Matches(@"label SlotMainHand: \w+ Sword \(level (1\d|20)\)", printed);
			Assert.Equal("HelmetModel(Clone)", Model("HeadPoint"));
			Assert.Equal("SwordModel(Clone)", Model("MainHandPoint"));
			// EquipItems removes itself once done, so no such component is found.
			Assert.Null(game.Find<EquipItems>("Hero"));
		}
	}

	[Fact]
	public void RandomItemReplacesWhatItsSlotHeld() {
		using (Game game = new Game("inventory")) {
			game.Run("wait 0.1");
			InvEquipment eq = game.Find<InvEquipment>("Hero");
			// After each of six random equips, every slot's point holds exactly one clone of its
			// item's model, or nothing when the slot is empty.
			for (int i = 0; i < 6; i++) {
				game.Run("click EquipRandomButton");
				foreach (string slot in new[] { "Head", "MainHand", "OffHand" }) {
					InvGameItem item = eq.GetItem((InvBaseItem.Slot)System.Enum.Parse(typeof(InvBaseItem.Slot), slot));
					Transform point = GameObject.Find("Hero").transform.Find(slot + "Point");
					Assert.Equal(item == null ? 0 : 1, point.childCount);
					if (item != null) Assert.Equal(item.baseItem.attachment.name + "(Clone)", point.GetChild(0).name);
				}
			}
		}
	}

	[Fact]
	public void SlotClicksSwapThroughReplaceAndRefuseTheWrongSlot() {
		using (Game game = new Game("inventory")) {
			game.Run("wait 0.1", "click Bag1");
			Assert.Null(UIItemSlot.draggedItem);
			// Bag0 holds a shield: SlotHead refuses it, keeping its helmet and leaving the shield
			// on the cursor; Replace drops carriage returns so the empty label line matches.
			string screen = game.Run("click Bag0", "click SlotHead", "show");
			Assert.Contains("label Bag0: \n", screen.Replace("\r", ""));
			Assert.Matches(@"label SlotHead: \w+ Helmet", screen);
			Assert.Matches(@"cursor: \w+ Shield", screen);
			screen = game.Run("click SlotOffHand", "click SlotHead", "click Bag2", "show");
			Assert.Matches(@"label SlotOffHand: \w+ Shield", screen);
			Assert.Matches(@"label Bag2: \w+ Helmet", screen);
			Assert.DoesNotContain("cursor", screen);
			Assert.Equal("ShieldModel(Clone)", Model("OffHandPoint"));
			Assert.Equal("", Model("HeadPoint"));
		}
	}
}
