using UnityEngine;

/// <summary>
/// Handles equipment item slot interaction.
/// </summary>

[AddComponentMenu("NGUI/Examples/UI Equipment Slot")]
public class UIEquipmentSlot : UIItemSlot
{
	/// <summary>
	/// With no equipment, the slot shows empty and Replace hands the item back unchanged.
	/// </summary>
	public InvEquipment equipment;
	/// <summary>
	/// Selects which equipment entry this slot shows and replaces.
	/// </summary>
	public InvBaseItem.Slot slot;

	// This is the only information necessary in order to be able to determine what's in this item slot
	protected override InvGameItem observedItem
	{
	    get
	    {
	        return equipment != null ? equipment.GetItem(slot) : null;
	    }
	}

	// Equipment slots should always tell the equipment about the change
	protected override InvGameItem Replace (InvGameItem item) { return (equipment != null) ? equipment.Replace(slot, item) : item; }
}
