/// <summary>
/// Loads material item rows with the same leading layout as armor and weapons, and registers each
/// with ItemManager through AddItemInfoData.
/// </summary>
public class ITEM_MATERIAL
{
    public int ItemUnique;

    public int TextKey;

    public eITEM_TYPE eItemType = eITEM_TYPE.NONE;

    public string ImgCode = string.Empty;

    public long SelMoney;

    public ITEM_MATERIAL()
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
        row.GetColumn(col++, out ImgCode);
        row.GetColumn(col++, out SelMoney);
        // An unknown type code yields NONE.
        eItemType = ItemDefine.ItemTypeByCode(itemTypeCode);
    }
}

public class Table_ITEM_MATERIAL : CTableBase
{
    public Table_ITEM_MATERIAL() : base("Item/item_material", true)
    {
    }

    public override bool ParseDataFromNDT(CDataReader dr)
    {
        foreach (CDataReader.Row row in dr)
        {
            ITEM_MATERIAL data = new ITEM_MATERIAL();
            data.SetData(row);
            CSingleton<ItemManager>.Instance.AddItemInfoData(data);
        }
        return true;
    }
}
