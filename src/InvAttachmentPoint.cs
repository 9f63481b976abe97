using UnityEngine;

/// <summary>
/// The purpose of this script is to attach what's called an "attachment point" to any object.
/// Attachment points can then be used by the InvEquipment script to easily instantiate some visual
/// representation of your equipment -- allowing you to show characters weapons, armor, helmets, etc.
/// </summary>

[AddComponentMenu("NGUI/Examples/Item Attachment Point")]
public class InvAttachmentPoint : MonoBehaviour
{
	public InvBaseItem.Slot slot;

	GameObject mPrefab;
	GameObject mChild;

	/// <summary>
	/// Instantiate the specified prefab and attach it to this object.
	/// </summary>

	public GameObject Attach (GameObject prefab)
	{
		// Passing the prefab already attached does nothing and returns the existing instance.
		if (mPrefab != prefab)
		{
			mPrefab = prefab;

			// The old instance is destroyed before a new one is made, so at most one model is
			// attached.
			if (mChild != null) Destroy(mChild);

			// A null prefab only removes the current model.
			if (mPrefab != null)
			{
				Transform t = transform;
				mChild = (GameObject)Instantiate(mPrefab, t.position, t.rotation);

				Transform ct = mChild.transform;
				ct.parent = t;
				// Local values are reset after parenting so the model sits on the point with its
				// own scale.
				ct.localPosition = Vector3.zero;
				ct.localRotation = Quaternion.identity;
				ct.localScale = Vector3.one;
			}
		}
		return mChild;
	}
}
