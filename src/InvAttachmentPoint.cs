/*
 * Keeps at most one instantiated child built from the last prefab given. Passing a new prefab
 * replaces that child, and passing null removes it.
 */
using UnityEngine;

/// <summary>
/// This script goes on an empty game object that gets placed as a child of a character or monster where item's visuals would be attached.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	public InvBaseItem.Slot slot;

	GameObject mPrefab;
	GameObject mChild;

	/// <summary>
	/// Attach the specified prefab to the attachment point.
	/// </summary>

	public GameObject Attach (GameObject prefab)
	{
		// Passing the same prefab again returns the existing child without building a new one.
		if (mPrefab != prefab)
		{
			mPrefab = prefab;

			// The old child is destroyed before any replacement, so only one visual stays
			// attached.
			if (mChild != null) Destroy(mChild);

			// A null prefab leaves no new child, but mChild still refers to the destroyed object,
			// so that is what gets returned.
			if (mPrefab != null)
			{
				Transform myTrans = transform;
				mChild = Instantiate(mPrefab, myTrans.position, myTrans.rotation) as GameObject;
				Transform t = mChild.transform;
				t.parent = myTrans;
				// Resetting the local transform makes the child sit exactly on the attachment
				// point at its own scale, whatever the parent's scale is.
				t.localPosition = Vector3.zero;
				t.localRotation = Quaternion.identity;
				t.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
