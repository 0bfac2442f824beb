/*
 * Holds an owner name that the SetOwnerName message sets.
 */
using UnityEngine;

public class OwnerInfo : MonoBehaviour {

	public string ownerName;

	void SetOwnerName(string name){
		ownerName = name;
	}
}
