/// <summary>
/// Loads item type definitions and equip level penalties. ITEM_TYPE_INFO reads six text columns and
/// turns each into an enum through ItemDefine. A code that matches no member becomes NONE rather
/// than causing a failure. EQUIP_LEVEL_PANALTY holds a level and rate pair. Both tables build one
/// object per row and pass it to ItemManager at once.
/// </summary>
public class ITEM_TYPE_INFO
{
    public eITEM_TYPE eItemType = eITEM_TYPE.NONE;

    public eITEM_PART eItemPart;

    public eINVEN_TYPE eInvenType = eINVEN_TYPE.NONE;

    public eEQUIP_TYPE eEquipType1;

    public eEQUIP_TYPE eEquipType2;

    public eEQUIP_TYPE eLimitEquipType;

    public ITEM_TYPE_INFO()
    {
    }

    public void SetData(CDataReader.Row row)
    {
        int col = 0;
        string itemTypeCode = string.Empty;
        string itemPartCode = string.Empty;
        string invenTypeCode = string.Empty;
        string equipCode1 = string.Empty;
        string equipCode2 = string.Empty;
        string limitEquipCode = string.Empty;
        row.GetColumn(col++, out itemTypeCode);
        row.GetColumn(col++, out itemPartCode);
        row.GetColumn(col++, out invenTypeCode);
        row.GetColumn(col++, out equipCode1);
        row.GetColumn(col++, out equipCode2);
        row.GetColumn(col++, out limitEquipCode);
        // The conversions run only after all six columns have been read.
        eItemType = ItemDefine.ItemTypeByCode(itemTypeCode);
        eItemPart = ItemDefine.ItemPartByCode(itemPartCode);
        eInvenType = ItemDefine.InvenTypeByCode(invenTypeCode);
        // The three equip columns go through the string GetEquipType, which does not upper-case,
        // so they must match the member names exactly. The other three codes are upper-cased
        // first.
        eEquipType1 = ItemDefine.GetEquipType(equipCode1);
        eEquipType2 = ItemDefine.GetEquipType(equipCode2);
        eLimitEquipType = ItemDefine.GetEquipType(limitEquipCode);
    }
}

public class Table_ITEM_TYPE_INFO : CTableBase
{
    public Table_ITEM_TYPE_INFO() : base("Item/itemtype_info", true)
    {
    }

    public override bool ParseDataFromNDT(CDataReader dr)
    {
        foreach (CDataReader.Row row in dr)
        {
            ITEM_TYPE_INFO data = new ITEM_TYPE_INFO();
            data.SetData(row);
            CSingleton<ItemManager>.Instance.AddItemTypeInfoData(data);
        }
        return true;
    }
}

public class EQUIP_LEVEL_PANALTY
{
    public int level;

    public int rate;

    public EQUIP_LEVEL_PANALTY()
    {
    }

    public void Init()
    {
        level = 0;
        rate = 0;
    }

    public void SetData(CDataReader.Row row)
    {
        // Both fields are cleared before the two column reads assign them.
        Init();
        int col = 0;
        row.GetColumn(col++, out level);
        row.GetColumn(col++, out rate);
    }
}

public class Table_EQUIP_LEVEL_PANALTY : CTableBase
{
    public Table_EQUIP_LEVEL_PANALTY() : base("item/equip_level_panalty", true)
    {
    }

    public override bool ParseDataFromNDT(CDataReader dr)
    {
        foreach (CDataReader.Row row in dr)
        {
            EQUIP_LEVEL_PANALTY data = new EQUIP_LEVEL_PANALTY();
            data.SetData(row);
            CSingleton<ItemManager>.Instance.AddWeaponLevelPanaltyData(data);
        }
        return true;
    }
}
