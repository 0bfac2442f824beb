// Stand-in for Unity's LayerMask: a 32-bit layer mask plus the layer name table.
namespace UnityEngine {
	public struct LayerMask {
		int m_Mask;

		// Layer names by index; Unity's built-ins, the rest empty (the host may fill them).
		internal static string[] names = new string[32] {
			"Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
			"", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", "",
			"", "", "", "", "", "", "", ""
		};

		public int value { get { return m_Mask; } set { m_Mask = value; } }

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { LayerMask m; m.m_Mask = intVal; return m; }

		// Layer index for a name, or -1.
		public static int NameToLayer(string layerName) {
			if (string.IsNullOrEmpty(layerName)) return -1;
			for (int i = 0; i < names.Length; i++) if (names[i] == layerName) return i;
			return -1;
		}
	}
}
