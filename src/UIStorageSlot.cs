using UnityEngine;

/// <summary>
/// Handles storage inventory item slot interaction.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Storage Slot")]
public class UIStorageSlot : UIItemSlot
{
	/// <summary>
	/// With no storage, the slot shows empty and Replace hands the item back unchanged.
	/// </summary>
	public UIItemStorage storage;
	/// <summary>
	/// Index of the storage entry this slot shows and replaces.
	/// </summary>
	public int slot;

	// This is the only information necessary in order to be able to determine what's in this item slot
	protected override InvGameItem observedItem { get { return (storage != null) ? storage.GetItem(slot) : null; } }

	// Storage slots shouldn't replace the observed items themselves, let the storage script handle this logic
	protected override InvGameItem Replace (InvGameItem item) { return (storage != null) ? storage.Replace(slot, item) : item; }
}
