/// <summary>
/// Loads per-level production data and passes each row to ProductManager. A row gives a level
/// followed by gold costs and bonus values for the production kinds. Each cost lands in NeedMoney
/// at an index matching an ePRODUCT_LIST value, and GetNeedGold reads it back by that value.
/// </summary>
public class PRODUCT_BASE
{
    public int Level;

    public long[] NeedMoney = new long[10];

    public long ADD_ATTACK;

    public int ADD_CRITICAL_RATE;

    public int ADD_CRITICAL_DAMAGE;

    public int ADD_CLICK_GOLD;

    public int INN_LEVEL;

    public long DUNGEON_NEEDGOLD;

    public long ADD_SMALL_SMITH;

    public long ADD_MEDIUM_SMITH;

    public long ADD_LARGE_SMITH;

    public PRODUCT_BASE()
    {
    }

    public void SetData(CDataReader.Row row)
    {
        // Costs are zeroed first, so a slot no column fills, here index 5, returns 0 from
        // GetNeedGold.
        for (int i = 0; i < NeedMoney.Length; i++)
        {
            NeedMoney[i] = 0L;
        }
        int col = 0;
        // After the level, cost and bonus columns alternate, starting with NeedMoney[0] and ending
        // with NeedMoney[9].
        row.GetColumn(col++, out Level);
        row.GetColumn(col++, out NeedMoney[0]);
        row.GetColumn(col++, out ADD_ATTACK);
        row.GetColumn(col++, out NeedMoney[1]);
        row.GetColumn(col++, out ADD_CRITICAL_RATE);
        row.GetColumn(col++, out NeedMoney[2]);
        row.GetColumn(col++, out ADD_CRITICAL_DAMAGE);
        row.GetColumn(col++, out NeedMoney[3]);
        row.GetColumn(col++, out ADD_CLICK_GOLD);
        row.GetColumn(col++, out NeedMoney[4]);
        row.GetColumn(col++, out INN_LEVEL);
        row.GetColumn(col++, out NeedMoney[6]);
        row.GetColumn(col++, out ADD_SMALL_SMITH);
        row.GetColumn(col++, out NeedMoney[7]);
        row.GetColumn(col++, out ADD_MEDIUM_SMITH);
        row.GetColumn(col++, out NeedMoney[8]);
        row.GetColumn(col++, out ADD_LARGE_SMITH);
        row.GetColumn(col++, out NeedMoney[9]);
    }

    /// <summary>
    /// A type outside the range from PRODUCT to MAX, not counting MAX, costs zero instead of throwing
    /// an exception.
    /// </summary>
    public long GetNeedGold(ePRODUCT_LIST eType)
    {
        if (eType >= ePRODUCT_LIST.MAX || eType < ePRODUCT_LIST.PRODUCT)
        {
            return 0L;
        }
        // The enum value is used directly as the array index, so a type with value 3 reads
        // NeedMoney[3]. The enum order and the slot assignments above must therefore agree.
        return NeedMoney[(int)eType];
    }
}

public class Table_PRODUCT_BASE : CTableBase
{
    public Table_PRODUCT_BASE() : base("product/product_base", true)
    {
    }

    public override bool ParseDataFromNDT(CDataReader dr)
    {
        foreach (CDataReader.Row row in dr)
        {
            PRODUCT_BASE data = new PRODUCT_BASE();
            data.SetData(row);
            CSingleton<ProductManager>.Instance.AddProductBaseData(data);
        }
        return true;
    }
}
