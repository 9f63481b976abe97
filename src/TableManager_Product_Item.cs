/// <summary>
/// Loads production item rows, each a level, an item group name and an HP value in that column
/// order. Every row is passed to ProductManager through AddProductItemData as it is read.
/// </summary>
public class PRODUCT_ITEM
{
    public int Level;

    public string ItemGroup;

    public long HP;

    public PRODUCT_ITEM()
    {
    }

    public void SetData(CDataReader.Row row)
    {
        int col = 0;
        row.GetColumn(col++, out Level);
        row.GetColumn(col++, out ItemGroup);
        row.GetColumn(col++, out HP);
    }
}

public class Table_PRODUCT_ITEM : CTableBase
{
    public Table_PRODUCT_ITEM() : base("product/product_item", true)
    {
    }

    public override bool ParseDataFromNDT(CDataReader dr)
    {
        foreach (CDataReader.Row row in dr)
        {
            PRODUCT_ITEM data = new PRODUCT_ITEM();
            data.SetData(row);
            CSingleton<ProductManager>.Instance.AddProductItemData(data);
        }
        return true;
    }
}
