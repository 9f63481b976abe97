/// <summary>
/// Loads one reinforcement step per row and passes it straight to ItemManager through
/// AddReinforceData. The columns are read in this order: rank, added rate, success rate, gold cost,
/// required item and its count.
/// </summary>
public class ITEM_REINFORCE
{
    public int reinforceRank;

    public int AddRate;

    public int SuccessRate;

    public int NeedGold;

    public int NeedItemUnique;

    public int NeedItemCount;

    public ITEM_REINFORCE()
    {
    }

    public void SetData(CDataReader.Row row)
    {
        int col = 0;
        row.GetColumn(col++, out reinforceRank);
        row.GetColumn(col++, out AddRate);
        row.GetColumn(col++, out SuccessRate);
        row.GetColumn(col++, out NeedGold);
        row.GetColumn(col++, out NeedItemUnique);
        row.GetColumn(col++, out NeedItemCount);
    }
}

public class Table_ITEM_REINFORCE : CTableBase
{
    public Table_ITEM_REINFORCE() : base("Item/item_reinforce", true)
    {
    }

    public override bool ParseDataFromNDT(CDataReader dr)
    {
        foreach (CDataReader.Row row in dr)
        {
            ITEM_REINFORCE data = new ITEM_REINFORCE();
            data.SetData(row);
            CSingleton<ItemManager>.Instance.AddReinforceData(data);
        }
        return true;
    }
}
