using UnityEngine;

/// <summary>
/// The Attachment Point determines where the visual model will go for the specified inventory item.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	/// <summary>
	/// Slot affected.
	/// </summary>

	public InvBaseItem.Slot slot;

	// Currently attached gameObject
	GameObject mPrefab;
	GameObject mChild;

	/// <summary>
	/// Remove the existing game object, replacing it with the new one as needed.
	/// </summary>

	public GameObject Attach (GameObject prefab)
	{
		// Attaching the same prefab again keeps the existing instance.
		if (mPrefab != prefab)
		{
			mPrefab = prefab;

			// Destroy is deferred, so the old child lingers until the end of the frame.
			if (mChild != null) Destroy(mChild);

			if (mPrefab != null)
			{
				Transform t = transform;
				mChild = Instantiate(mPrefab, t.position, t.rotation) as GameObject;

				Transform c = mChild.transform;
				// Resetting after parenting puts the model exactly on the point at unit local
				// scale.
				c.parent = t;
				c.localPosition = Vector3.zero;
				c.localRotation = Quaternion.identity;
				c.localScale = Vector3.one;
			}
		}
		// Null when the prefab is null.
		return mChild;
	}
}
