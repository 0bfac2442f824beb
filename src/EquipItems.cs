using UnityEngine;

/// <summary>
/// Example script showing how to assign multiple inventory items to an equipment script.
/// This is meant to be placed on a prefab, hence the "Destroy" function being called immediately in Start().
/// </summary>

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	public int[] itemIDs;

	/// <summary>
	/// Create RPG items from the specified IDs, giving each a random quality.
	/// Note that this function destroys itself after it has finished working.
	/// </summary>

	void Start ()
	{
		// A null or empty array skips straight to self-destruction.
		if (itemIDs != null && itemIDs.Length > 0)
		{
			// An existing InvEquipment is reused; it and the equipped items remain after this
			// component destroys itself.
			InvEquipment eq = GetComponent<InvEquipment>();

			// Create an equipment component if one is not present
			if (eq == null) eq = gameObject.AddComponent<InvEquipment>();

			// The integer Range excludes 12, so quality falls in 0–11.
			int maxQuality = 12;

			

			for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
			{
				int id = itemIDs[i];

				// Set the item using a random item ID
				InvBaseItem baseItem = InvDatabase.FindByID(id);

				// An unknown ID is logged and skipped while the remaining IDs are still processed.
				if (baseItem != null)
				{
					InvGameItem item = new InvGameItem(id, baseItem);

					// Random quality
					item.quality = (InvGameItem.Quality)Random.Range(0, maxQuality);

					// Randomize the level based on the item requirement specifications
					item.itemLevel = NGUITools.RandomRange(baseItem.minItemLevel, baseItem.maxItemLevel);

					// Assign the item to its appropriate slot
					eq.Equip(item);
				}
				else Debug.LogWarning("Can't resolve the item ID of " + id);
			}
		}

		// This object is no longer needed, so be rid of it
		Destroy(this);
	}
}
