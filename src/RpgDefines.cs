/// <summary>
/// Position values up to this one are equipment slots (eITEM_POSTYPE.EQUIP_*); above it lies the
/// inventory.
/// </summary>
public enum eTypeIndex
{
	INVEN_SLOT9 = 9
}

/// <summary>
/// Index of the off-hand weapon in a soldier's equipment array (eEQUIP_TYPE.SUBWEAPON).
/// </summary>
public enum eITEM_WTYPE
{
	LEFTWEAPON = 4
}

/// <summary>
/// Indexes into the NOTIFY text table (Textmanager/Notify).
/// </summary>
public enum eCODE_TEXT_NOTIFY
{
	SOLDIER_EVOLUTION_MAX = 8,
	SOLDIER_EVOLUTION_NOT_ENOUGH_MATERIAL = 9
}
