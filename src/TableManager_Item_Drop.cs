/// <summary>
/// Loads item drop rows, each naming a drop code, an item id, a minimum and maximum count and a
/// probability. Every row is passed to ItemManager as it is read.
/// </summary>
public class ITEM_DROP
{
    public string ItemDropCode;

    public int ItemUnique;

    public int ItemNumMin;

    public int ItemNumMax;

    public float ItemProb;

    public ITEM_DROP()
    {
    }

    private void Init()
    {
        ItemDropCode = string.Empty;
        ItemUnique = 0;
        ItemNumMin = 0;
        ItemNumMax = 0;
        ItemProb = 0f;
    }

    public void SetData(CDataReader.Row row)
    {
        // All five fields are cleared before the columns are read in the order below.
        Init();
        int col = 0;
        row.GetColumn(col++, out ItemDropCode);
        row.GetColumn(col++, out ItemUnique);
        row.GetColumn(col++, out ItemNumMin);
        row.GetColumn(col++, out ItemNumMax);
        row.GetColumn(col++, out ItemProb);
    }
}

public class Table_ITEM_DROP : CTableBase
{
    public Table_ITEM_DROP() : base("Item/item_drop", true)
    {
    }

    public override bool ParseDataFromNDT(CDataReader dr)
    {
        foreach (CDataReader.Row row in dr)
        {
            ITEM_DROP data = new ITEM_DROP();
            data.SetData(row);
            CSingleton<ItemManager>.Instance.AddDropItemData(data);
        }
        return true;
    }
}
