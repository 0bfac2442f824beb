/*
 * Supplies 47-entry drag and lift tables, one entry per degree of angle of attack from -23 to 23.
 * Start sends them to every setCd and setCl receiver on this object and its children.
 */
using UnityEngine;

public class SimHQ_2512 : MonoBehaviour {
	private float[] Cd = new float[] {
	0,
	0.10499f,
	0.20998f,
	0.31497f,
	0.41996f,
	0.52494997f,
	0.62994f,
	0.73493f,
	0.62994f,
	0.52494997f,
	0.41996f,
	0.31497f,
	0.20998f,
	0.10499f,
	0.09172f,
	0.08017f,
	0.07648f,
	0.03918f,
	0.02875f,
	0.02355f,
	0.01912f,
	0.02081f,
	0.02127f,
	0.02165f,
	0.02123f,
	0.02024f,
	0.01952f,
	0.0182f,
	0.01718f,
	0.01724f,
	0.01968f,
	0.02315f,
	0.02717f,
	0.03163f,
	0.03494f,
	0.04183f,
	0.05429f,
	0.06789f,
	0.08809f,
	0,
	0,
	0,
	0,
	0,
	0,
	0,
	0
};
/// <summary>
/// Entry 23 is alpha 0, at 0.1886. The last eight entries, for alpha 16 to 23, are zero, so alpha
/// 15.5 blends 1.1794 and 0 to about 0.59.
/// </summary>
private float[] Cl = new float[] {
	-0.02578f,
 	-0.02762143f,
	-0.029746154f,
	-0.032225f,
	-0.035154548f,
	-0.03867f,
	-0.042966668f,
	-0.0483375f,
	-0.05524286f,
	-0.06445f,
	-0.07734f,
	-0.096675f,
	-0.1289f,
	-0.19335f,
	-0.3896f,
	-0.4289f,
	-0.4843f,
	-0.5553f,
	-0.4526f,
	-0.3131f,
	-0.1951f,
	-0.0958f,
	-0.0128f,
	0.1886f,
	0.4157f,
	0.505f,
	0.6246f,
	0.749f,
	0.8593f,
	0.9514f,
	1.0308f,
	1.1094f,
	1.1843f,
	1.2504f,
	1.2624f,
	1.246f,
	1.2237f,
	1.223f,
	1.1794f,
	0,
	0,
	0,
	0,
	0,
	0,
	0,
	0
};
	
    void Start() {
        BroadcastMessage("setCd", Cd);
        BroadcastMessage("setCl", Cl);
    }
}
