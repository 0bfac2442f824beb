/*
 * Holds two airfoils and a box collider, and its edit-mode Update does nothing.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SimAreaCalc : MonoBehaviour
{
	public SimAirfoil verAirfoil;
	public SimAirfoil horAirfoil;
	public BoxCollider coll;
	
	void Update()
	{
	}
}
