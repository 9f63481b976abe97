/// <summary>
/// Loads item breakdown rows and hands each to ItemManager. A row holds an index, a level, a grade,
/// the item obtained and its count range. The grade code is matched exactly against enum values 0
/// to 5, and if none match, eItemRank stays NORMAL.
/// </summary>
public class ITEM_BREAKE
{
    public int Index;

    public int Level;

    public eITEM_GRADE eItemRank = eITEM_GRADE.NORMAL;

    public int BreakGetItemUnique;

    public int MinCount;

    public int MaxCount;

    public ITEM_BREAKE()
    {
    }

    public void SetData(CDataReader.Row row)
    {
        int col = 0;
        string rankCode = string.Empty;
        row.GetColumn(col++, out Index);
        row.GetColumn(col++, out Level);
        row.GetColumn(col++, out rankCode);
        for (int i = 0; i < 6; i++)
        {
            if (rankCode == ((eITEM_GRADE)i).ToString())
            {
                eItemRank = (eITEM_GRADE)i;
                break;
            }
        }
        row.GetColumn(col++, out BreakGetItemUnique);
        row.GetColumn(col++, out MinCount);
        row.GetColumn(col++, out MaxCount);
    }
}

public class Table_ITEM_BREAKE : CTableBase
{
    public Table_ITEM_BREAKE() : base("Item/item_Break", true)
    {
    }

    public override bool ParseDataFromNDT(CDataReader dr)
    {
        foreach (CDataReader.Row row in dr)
        {
            ITEM_BREAKE data = new ITEM_BREAKE();
            data.SetData(row);
            CSingleton<ItemManager>.Instance.AddItemBreakData(data);
        }
        return true;
    }
}
