/// <summary>
/// Loads armor rows and registers each with ItemManager through the same AddItemInfoData call that
/// weapon, material and supply rows use. Columns are read in table order: id, text key, an unused
/// column, type code, both defence values, extra HP, image code, sell money and item group.
/// </summary>
public class ITEM_ARMOR
{
    public int ItemUnique;

    public int TextKey;

    public eITEM_TYPE eItemType = eITEM_TYPE.NONE;

    public string ImgCode = string.Empty;

    public int Defence;

    public int MagicDefence;

    public long AddHP;

    public long SelMoney;

    public int ItemGroupUnique;

    public ITEM_ARMOR()
    {
    }

    public void SetData(CDataReader.Row row)
    {
        int col = 0;
        string itemTypeCode = string.Empty;
        string ignored = string.Empty;
        row.GetColumn(col++, out ItemUnique);
        row.GetColumn(col++, out TextKey);
        // The third column is read only to step past it.
        row.GetColumn(col++, out ignored);
        row.GetColumn(col++, out itemTypeCode);
        row.GetColumn(col++, out Defence);
        row.GetColumn(col++, out MagicDefence);
        row.GetColumn(col++, out AddHP);
        row.GetColumn(col++, out ImgCode);
        row.GetColumn(col++, out SelMoney);
        row.GetColumn(col++, out ItemGroupUnique);
        // The type code is converted last, and an unknown code leaves NONE.
        eItemType = ItemDefine.ItemTypeByCode(itemTypeCode);
    }

    public eITEM_TYPE GetArmorType()
    {
        return eItemType;
    }
}

public class Table_ITEM_ARMOR : CTableBase
{
    public Table_ITEM_ARMOR() : base("Item/item_armor", true)
    {
    }

    public override bool ParseDataFromNDT(CDataReader dr)
    {
        foreach (CDataReader.Row row in dr)
        {
            ITEM_ARMOR data = new ITEM_ARMOR();
            data.SetData(row);
            CSingleton<ItemManager>.Instance.AddItemInfoData(data);
        }
        return true;
    }
}
