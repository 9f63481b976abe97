/// <summary>
/// Converts between the text codes used in data tables and the item enums, and between inventory
/// kinds, equip slots and item position types. The ByCode lookups and the string GetEquipType each
/// test a fixed range of integer values. For each value they take the enum name and compare it with
/// the code, and return NONE when nothing matches, so they depend on enum order and member count.
/// The switch pairs map an inventory kind or an equip slot to a position type and back. IsEquipType
/// and IsInvenPosType reuse those switches, so a new position type must be added to both directions
/// before it is recognised.
/// </summary>
public static class ItemDefine
{
    public static eITEM_PART ItemPartByCode(string itemPart)
    {
        // Upper-casing makes the match ignore case, so "abc" is compared as "ABC". A null code
        // throws here, before any comparison.
        itemPart = itemPart.ToUpper();
        // Only values 0 to 6 are tried, so a member whose value is 7 or higher can never be found
        // by name and yields NONE.
        for (int i = 0; i < 7; i++)
        {
            if (((eITEM_PART)i).ToString() == itemPart)
            {
                return (eITEM_PART)i;
            }
        }
        return eITEM_PART.NONE;
    }

    public static eINVEN_TYPE InvenTypeByCode(string invenType)
    {
        invenType = invenType.ToUpper();
        // Only values 0 to 4 are tried. A code naming a member outside that range returns NONE.
        for (int i = 0; i < 5; i++)
        {
            if (((eINVEN_TYPE)i).ToString() == invenType)
            {
                return (eINVEN_TYPE)i;
            }
        }
        return eINVEN_TYPE.NONE;
    }

    public static eEQUIP_TYPE GetEquipType(string equipCode)
    {
        if (equipCode == string.Empty || equipCode == string.Empty)
        {
            return eEQUIP_TYPE.NONE;
        }
        // The scan starts at 1, so the member with value 0 is never returned by name, and it stops
        // at 8. Unlike the other lookups, this code is not upper-cased: "HELMET" finds HELMET if
        // its value lies in that range, while "helmet" returns NONE.
        for (int i = 1; i < 9; i++)
        {
            if (equipCode == ((eEQUIP_TYPE)i).ToString())
            {
                return (eEQUIP_TYPE)i;
            }
        }
        return eEQUIP_TYPE.NONE;
    }

    public static eITEM_TYPE ItemTypeByCode(string ItemType)
    {
        ItemType = ItemType.ToUpper();
        // Values 0 to 17 are tried. The armor, weapon, material and supply rows rely on this to
        // turn their type column into eITEM_TYPE.
        for (int i = 0; i < 18; i++)
        {
            string name = ((eITEM_TYPE)i).ToString();
            if (name == ItemType)
            {
                return (eITEM_TYPE)i;
            }
        }
        return eITEM_TYPE.NONE;
    }

    /// <summary>
    /// Maps the four INVEN_ position types to their inventory kind. Every other position, including
    /// all equip slots, gives NONE, and IsInvenPosType relies on that.
    /// </summary>
    public static eINVEN_TYPE GetItemInvenType(eITEM_POSTYPE posType)
    {
        switch (posType)
        {
            case eITEM_POSTYPE.INVEN_ARMOR:
                return eINVEN_TYPE.ARMOR;
            case eITEM_POSTYPE.INVEN_WEAPON:
                return eINVEN_TYPE.WEAPON;
            case eITEM_POSTYPE.INVEN_ACCESSORY:
                return eINVEN_TYPE.ACCESSORY;
            case eITEM_POSTYPE.INVEN_ETC:
                return eINVEN_TYPE.ETC;
            default:
                return eINVEN_TYPE.NONE;
        }
    }

    /// <summary>
    /// This is the inverse of GetItemInvenType for the same four kinds, so a round trip through
    /// both returns the starting value for those four.
    /// </summary>
    public static eITEM_POSTYPE GetItemPosType(eINVEN_TYPE invenType)
    {
        switch (invenType)
        {
            case eINVEN_TYPE.ARMOR:
                return eITEM_POSTYPE.INVEN_ARMOR;
            case eINVEN_TYPE.WEAPON:
                return eITEM_POSTYPE.INVEN_WEAPON;
            case eINVEN_TYPE.ACCESSORY:
                return eITEM_POSTYPE.INVEN_ACCESSORY;
            case eINVEN_TYPE.ETC:
                return eITEM_POSTYPE.INVEN_ETC;
            default:
                return eITEM_POSTYPE.NONE;
        }
    }

    /// <summary>
    /// Each of the eight equip slots maps to its EQUIP_ position type. GetEquipType(eITEM_POSTYPE)
    /// is the inverse and must be kept in step with this switch.
    /// </summary>
    public static eITEM_POSTYPE GetItemPosType(eEQUIP_TYPE equipType)
    {
        switch (equipType)
        {
            case eEQUIP_TYPE.HELMET:
                return eITEM_POSTYPE.EQUIP_HELMET;
            case eEQUIP_TYPE.NECK:
                return eITEM_POSTYPE.EQUIP_NECK;
            case eEQUIP_TYPE.ARMOR:
                return eITEM_POSTYPE.EQUIP_ARMOR;
            case eEQUIP_TYPE.WEAPON:
                return eITEM_POSTYPE.EQUIP_WEAPON;
            case eEQUIP_TYPE.SUBWEAPON:
                return eITEM_POSTYPE.EQUIP_SUBWEAPON;
            case eEQUIP_TYPE.RING:
                return eITEM_POSTYPE.EQUIP_RING;
            case eEQUIP_TYPE.BOOTS:
                return eITEM_POSTYPE.EQUIP_BOOTS;
            case eEQUIP_TYPE.GLOVE:
                return eITEM_POSTYPE.EQUIP_GLOVE;
            default:
                return eITEM_POSTYPE.NONE;
        }
    }

    public static eEQUIP_TYPE GetEquipType(eITEM_POSTYPE posType)
    {
        switch (posType)
        {
            case eITEM_POSTYPE.EQUIP_HELMET:
                return eEQUIP_TYPE.HELMET;
            case eITEM_POSTYPE.EQUIP_NECK:
                return eEQUIP_TYPE.NECK;
            case eITEM_POSTYPE.EQUIP_ARMOR:
                return eEQUIP_TYPE.ARMOR;
            case eITEM_POSTYPE.EQUIP_WEAPON:
                return eEQUIP_TYPE.WEAPON;
            case eITEM_POSTYPE.EQUIP_SUBWEAPON:
                return eEQUIP_TYPE.SUBWEAPON;
            case eITEM_POSTYPE.EQUIP_RING:
                return eEQUIP_TYPE.RING;
            case eITEM_POSTYPE.EQUIP_BOOTS:
                return eEQUIP_TYPE.BOOTS;
            case eITEM_POSTYPE.EQUIP_GLOVE:
                return eEQUIP_TYPE.GLOVE;
            default:
                return eEQUIP_TYPE.NONE;
        }
    }

    /// <summary>
    /// True exactly when the position is one of the eight EQUIP_ values handled by GetEquipType.
    /// </summary>
    public static bool IsEquipType(eITEM_POSTYPE posType)
    {
        if (GetEquipType(posType) == eEQUIP_TYPE.NONE)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// True only for the four INVEN_ position types handled by GetItemInvenType.
    /// </summary>
    public static bool IsInvenPosType(eITEM_POSTYPE posType)
    {
        if (GetItemInvenType(posType) == eINVEN_TYPE.NONE)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Every type ordered before HELMET, other than NONE, counts as a weapon, so the order of
    /// the enum sets the rule.
    /// </summary>
    public static bool IsWeaponType(eITEM_TYPE eType)
    {
        // NONE is ruled out first, because the ordering test alone would accept any value ordered
        // before HELMET.
        if (eType == eITEM_TYPE.NONE)
        {
            return false;
        }
        if (eType < eITEM_TYPE.HELMET)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The range from HELMET to GLOVE, inclusive, counts as armor.
    /// </summary>
    public static bool IsArmorType(eITEM_TYPE eType)
    {
        // There is no separate NONE test here, so NONE is excluded only if its value falls outside
        // HELMET to GLOVE.
        if (eType < eITEM_TYPE.HELMET)
        {
            return false;
        }
        if (eType > eITEM_TYPE.GLOVE)
        {
            return false;
        }
        return true;
    }
}
