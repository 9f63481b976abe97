using UnityEngine;
using System.Collections.Generic;

// This script lets you equip a random item, making it super easy to test the equipment script.
[AddComponentMenu("NGUI/Examples/Equip Random Item")]
public class EquipRandomItem : MonoBehaviour
{
	public InvEquipment equipment;

	void OnClick ()
	{
		if (equipment == null)
			return;

		// Draws only from the first database, so InvDatabase.list must hold at least one entry.
		List<InvBaseItem> items = InvDatabase.list[0].items;

		if (items.Count == 0) return;

		int qualityMax = 12;
		int index = Random.Range(0, items.Count);
		InvBaseItem bi = items[index];

		// The list index is used as the item ID.
		InvGameItem gi = new InvGameItem(index, bi);
		gi.quality = (InvGameItem.Quality)Random.Range(0, qualityMax);
		gi.itemLevel = NGUITools.RandomRange(bi.minItemLevel, bi.maxItemLevel);

		equipment.Equip(gi);
	}
}
