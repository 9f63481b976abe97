// Stand-in for the rest of NGUI's inventory example under src/ (EquipItems, EquipRandomItem,
// InvAttachmentPoint, UIEquipmentSlot, UIStorageSlot): an item database, items with quality and
// level, the equipment that holds one item a slot and shows it on the matching attachment points,
// and item slots whose click swaps the item held by the cursor with the slot's.
using System.Collections.Generic;
using UnityEngine;

public class InvBaseItem
{
	public enum Slot { None, Weapon }

	public int id16;
	public string name;
	public Slot slot;
	public int minItemLevel;
	public int maxItemLevel;
	public GameObject attachment;
}

public class InvGameItem
{
	/// <summary>The callers roll 0..11 into it.</summary>
	public enum Quality { }

	public Quality quality;
	public int itemLevel;
	public readonly InvBaseItem baseItem;

	public InvGameItem(int id, InvBaseItem bi) { baseItem = bi; }
}

/// <summary>A database of items; an item's ID is the database's id in its high 16 bits and the item's id16 below.</summary>
public class InvDatabase : MonoBehaviour
{
	public static readonly List<InvDatabase> list = new List<InvDatabase>();
	public int databaseID;
	public List<InvBaseItem> items = new List<InvBaseItem>();

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }

	public static InvBaseItem FindByID(int id)
	{
		foreach (InvDatabase db in list)
			if (db.databaseID == (id >> 16))
				foreach (InvBaseItem item in db.items)
					if (item.id16 == (id & 0xFFFF)) return item;
		return null;
	}
}

public class InvEquipment : MonoBehaviour
{
	readonly Dictionary<InvBaseItem.Slot, InvGameItem> mItems = new Dictionary<InvBaseItem.Slot, InvGameItem>();

	/// <summary>Puts the item into its own slot; returns what was there, or the item itself when it fits no slot.</summary>
	public InvGameItem Equip(InvGameItem item)
	{
		if (item == null || item.baseItem == null || item.baseItem.slot == InvBaseItem.Slot.None) return item;
		return Replace(item.baseItem.slot, item);
	}

	public InvGameItem Replace(InvBaseItem.Slot slot, InvGameItem item)
	{
		if (item != null && item.baseItem != null && item.baseItem.slot != slot) return item;
		InvGameItem prev = GetItem(slot);
		mItems[slot] = item;
		foreach (InvAttachmentPoint point in GetComponentsInChildren<InvAttachmentPoint>())
			if (point.slot == slot) point.Attach(item != null && item.baseItem != null ? item.baseItem.attachment : null);
		return prev;
	}

	public InvGameItem GetItem(InvBaseItem.Slot slot)
	{
		InvGameItem item;
		return mItems.TryGetValue(slot, out item) ? item : null;
	}
}

public class UIItemStorage : MonoBehaviour
{
	readonly List<InvGameItem> mItems = new List<InvGameItem>();

	public InvGameItem GetItem(int slot) { return slot >= 0 && slot < mItems.Count ? mItems[slot] : null; }

	public InvGameItem Replace(int slot, InvGameItem item)
	{
		while (mItems.Count <= slot) mItems.Add(null);
		InvGameItem prev = mItems[slot];
		mItems[slot] = item;
		return prev;
	}
}

/// <summary>A click on a slot swaps the item held by the cursor with the slot's.</summary>
public abstract class UIItemSlot : MonoBehaviour
{
	public static InvGameItem held;

	protected abstract InvGameItem observedItem { get; }
	protected abstract InvGameItem Replace(InvGameItem item);

	void OnClick() { held = Replace(held); }
}
