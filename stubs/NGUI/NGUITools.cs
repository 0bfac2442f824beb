// Stand-in for NGUI's NGUITools: the helper the example scripts call.
using UnityEngine;

public static class NGUITools {
	/// <summary>A whole number from min to max, both ends included.</summary>
	public static int RandomRange(int min, int max) {
		if (min >= max) return min;
		return Random.Range(min, max + 1);
	}
}
