/// <summary>
/// Loads crafting list rows and passes each to ItemMakingManager. A row holds an index, a level,
/// the produced item and its text key, followed by five material slots.
/// </summary>
public class ITEM_MAKINGLIST
{
    public int Index;

    public int Level;

    public int ItemUnique;

    public string TextKey = string.Empty;

    public int[] NeedItemUnique = new int[5];

    public int[] NeedItemCount = new int[5];

    public ITEM_MAKINGLIST()
    {
    }

    public void SetData(CDataReader.Row row)
    {
        int col = 0;
        row.GetColumn(col++, out Index);
        row.GetColumn(col++, out Level);
        row.GetColumn(col++, out ItemUnique);
        row.GetColumn(col++, out TextKey);
        // Material columns alternate id then count, so slot i uses the zero-based columns 4+2i and
        // 5+2i; slot 2, for example, reads columns 8 and 9.
        for (int i = 0; i < 5; i++)
        {
            row.GetColumn(col++, out NeedItemUnique[i]);
            row.GetColumn(col++, out NeedItemCount[i]);
        }
    }
}

public class Table_ITEM_MAKINGLIST : CTableBase
{
    public Table_ITEM_MAKINGLIST() : base("Item/item_makinglist", true)
    {
    }

    public override bool ParseDataFromNDT(CDataReader dr)
    {
        foreach (CDataReader.Row row in dr)
        {
            ITEM_MAKINGLIST data = new ITEM_MAKINGLIST();
            data.SetData(row);
            CSingleton<ItemMakingManager>.Instance.AddItemMakingList(data);
        }
        return true;
    }
}
