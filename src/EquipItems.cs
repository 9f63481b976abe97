/// <summary>
/// This script lets you auto-equip the specified items on start.
/// </summary>

using UnityEngine;

[AddComponentMenu("NGUI/Examples/Equip Items")]
public class EquipItems : MonoBehaviour
{
	/// <summary>
	/// Each ID is resolved through InvDatabase.FindByID; a null or empty array equips nothing.
	/// </summary>
	public int[] itemIDs;

	void Start ()
	{
        if (itemIDs != null && itemIDs.Length > 0)
        {
            // Equipment requires the tracking script
            InvEquipment eq = GetComponent<InvEquipment>();
            // Reuses the object's InvEquipment or adds one, so eq is never null inside the loop.
            if (eq == null) eq = gameObject.AddComponent<InvEquipment>();

            int qualityMax = 12;
            for (int i = 0, imax = itemIDs.Length; i < imax; ++i)
            {
                int id = itemIDs[i];
                InvBaseItem bi = InvDatabase.FindByID(id);

                if (bi != null)
                {
                    InvGameItem gi = new InvGameItem(id, bi);
                    // The integer Random.Range excludes its upper bound, so quality is cast from 0
                    // through 11.
                    gi.quality = (InvGameItem.Quality)Random.Range(0, qualityMax);
                    gi.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);
                    eq.Equip(gi);
                }
                else Debug.LogWarning("Can't resolve the item ID of " + id);
            }
        }
		// Runs once: the component removes itself whether or not any item was equipped.
		Destroy(this);
	}
}
