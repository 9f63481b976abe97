/// <summary>
/// Loads production drop rows with the same five columns as ITEM_DROP: a drop code, an item id, a
/// count range and a probability. Each row goes to ProductManager rather than ItemManager. There is
/// no reset step, so every field is set directly by the column reads.
/// </summary>
public class PRODUCT_ITEMDROP
{
    public string ItemDropCode = string.Empty;

    public int ItemUnique;

    public int ItemNumMin;

    public int ItemNumMax;

    public float ItemProb;

    public PRODUCT_ITEMDROP()
    {
    }

    public void SetData(CDataReader.Row row)
    {
        int col = 0;
        row.GetColumn(col++, out ItemDropCode);
        row.GetColumn(col++, out ItemUnique);
        row.GetColumn(col++, out ItemNumMin);
        row.GetColumn(col++, out ItemNumMax);
        row.GetColumn(col++, out ItemProb);
    }
}

public class Table_PRODUCT_ITEMDROP : CTableBase
{
    public Table_PRODUCT_ITEMDROP() : base("product/product_itemdrop", true)
    {
    }

    public override bool ParseDataFromNDT(CDataReader dr)
    {
        foreach (CDataReader.Row row in dr)
        {
            PRODUCT_ITEMDROP data = new PRODUCT_ITEMDROP();
            data.SetData(row);
            CSingleton<ProductManager>.Instance.AddProductDropItemData(data);
        }
        return true;
    }
}
