/*
 * Reparents this object under targetParent once, when it starts.
 */
using UnityEngine;

public class AutoChild : MonoBehaviour {

	public Transform targetParent;

	void Start () {
		transform.parent = targetParent;
	}
}
