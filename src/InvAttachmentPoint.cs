using UnityEngine;

/// <summary>
/// This component represents an attachment point in the scene, and acts very similar to UIEquipmentSlot, letting you put items in or out of the scene.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	public InvBaseItem.Slot slot;

	GameObject mPrefab;
	GameObject mChild;

	/// <summary>
	/// Attach an item to the specified attachment point.
	/// </summary>

	public GameObject Attach (GameObject prefab)
	{
		// Passing the same prefab again keeps the current child. A different prefab, or null,
		// destroys it first.
		if (mPrefab != prefab)
		{
			mPrefab = prefab;

			if (mChild != null) Destroy(mChild);

			if (mPrefab != null)
			{
				Transform t = transform;
				mChild = Instantiate(mPrefab, t.position, t.rotation) as GameObject;
				Transform p = mChild.transform;
				// The local transform is reset after parenting, so the copy sits exactly on the
				// point at unit scale, whatever the prefab's own transform is.
				p.parent = t;
				p.localPosition = Vector3.zero;
				p.localRotation = Quaternion.identity;
				p.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
