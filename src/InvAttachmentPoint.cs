using UnityEngine;

/// <summary>
/// This script should be attached to all equipment attachment points of the item provider, such as some predefined
/// bone transforms or mesh renderer objects. It simply defines the slot and keeps track of game objects it spawns.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	public InvBaseItem.Slot slot;

	GameObject mPrefab;
	GameObject mChild;

	/// <summary>
	/// Spawn an equipped child object and parent it to this attachment point.
	/// </summary>

	public GameObject Attach (GameObject prefab)
	{
		// Re-attaching the same prefab keeps the existing child and returns it.
		if (mPrefab != prefab)
		{
			mPrefab = prefab;
			// Any previous child is removed before the new prefab spawns.
			if (mChild != null) Destroy(mChild);

			if (mPrefab != null)
			{
				Transform t = transform;
				mChild = Instantiate(mPrefab, t.position, t.rotation) as GameObject;
				Transform ct = mChild.transform;
				ct.parent = t;
				// Local values are reset after parenting, so the child sits exactly on the
				// attachment point at unit scale.
				ct.localPosition = Vector3.zero;
				ct.localRotation = Quaternion.identity;
				ct.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
