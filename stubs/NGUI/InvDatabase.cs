// Stand-in for NGUI's InvDatabase: a scene component holding a list of base items; item IDs are (databaseID << 16) | id16.
using System.Collections.Generic;
using UnityEngine;

public class InvDatabase : MonoBehaviour {
	/// <summary>The database's number: the high 16 bits of its items' full IDs.</summary>
	public int databaseID;
	public List<InvBaseItem> items = new List<InvBaseItem>();

	/// <summary>The active databases of the scene, in the order they were made.</summary>
	public static InvDatabase[] list {
		get { return FindObjectsOfType<InvDatabase>(); }
	}

	/// <summary>The base item of a full ID, or null when no database holds it.</summary>
	public static InvBaseItem FindByID(int id) {
		int dbID = id >> 16;
		int itemID = id & 0xFFFF;
		foreach (InvDatabase db in list) {
			if (db.databaseID != dbID) continue;
			foreach (InvBaseItem item in db.items) {
				if (item != null && item.id16 == itemID) return item;
			}
		}
		return null;
	}
}
