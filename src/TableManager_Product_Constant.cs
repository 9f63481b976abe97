/// <summary>
/// Stores nothing itself. Each row sets one named constant directly on ProductManager (the inn's
/// on SolEmployManager).
/// </summary>
public class PRODUCT_CONSTANT
{
    public PRODUCT_CONSTANT()
    {
    }

    /// <summary>
    /// Reads a key and an integer value and assigns it by exact, case-sensitive key. A repeated key
    /// overwrites the earlier value, and an unknown key is only logged.
    /// </summary>
    public void SetData(CDataReader.Row row)
    {
        int col = 0;
        string key = string.Empty;
        int value = 0;
        row.GetColumn(col++, out key);
        row.GetColumn(col++, out value);
        if (key == "ADD_SMALL_SMITH")
        {
            // Smith values are stored as fractions, so 25 in the table becomes 0.25f.
            CSingleton<ProductManager>.Instance.ADD_SMALL_SMITH = (float)value / 100f;
        }
        else if (key == "ADD_MEDIUM_SMITH")
        {
            CSingleton<ProductManager>.Instance.ADD_MEDIUM_SMITH = (float)value / 100f;
        }
        else if (key == "ADD_LARGE_SMITH")
        {
            CSingleton<ProductManager>.Instance.ADD_LARGE_SMITH = (float)value / 100f;
        }
        else if (key == "BASE_CRITICAL_RATE")
        {
            // Critical values keep the whole table number and are not divided.
            CSingleton<ProductManager>.Instance.BASE_CRITICAL_RATE = value;
        }
        else if (key == "BASE_CRITICAL_DAMAGE")
        {
            CSingleton<ProductManager>.Instance.BASE_CRITICAL_DAMAGE = value;
        }
        else if (key == "MAX_EMPLOY_LIST_COUNT")
        {
            CSingleton<SolEmployManager>.Instance.MAX_EMPLOY_LIST_COUNT = value;
        }
        else if (key == "REFRESH_COST_GEM")
        {
            CSingleton<SolEmployManager>.Instance.REFRESH_COST_GEM = value;
        }
        else
        {
            MessageManager.LogError("COMMON_CONSTANT Error {0}", key);
        }
    }
}

public class Table_PRODUCT_CONSTANT : CTableBase
{
    public Table_PRODUCT_CONSTANT() : base("product/product_constant", true)
    {
    }

    public override bool ParseDataFromNDT(CDataReader dr)
    {
        foreach (CDataReader.Row row in dr)
        {
            // The instance is not kept; the assignments made in SetData are its only effect.
            PRODUCT_CONSTANT data = new PRODUCT_CONSTANT();
            data.SetData(row);
        }
        // Called once after every row, so it sees the final smith values. It still runs when the
        // table has no rows.
        CSingleton<ProductManager>.Instance.InitSmithTime();
        return true;
    }
}

/// <summary>
/// Holds one product list UI entry: the product kind, its icon, two text keys and an object name.
/// </summary>
public class PRODUCT_LIST_UI_DATA
{
    public ePRODUCT_LIST eProductType = ePRODUCT_LIST.MAX;

    public int ProductTitleTextKey;

    public int ProductValueTextKey;

    public string ProductIcon = string.Empty;

    public string ObjectName = string.Empty;

    public PRODUCT_LIST_UI_DATA()
    {
    }

    public void SetData(CDataReader.Row row)
    {
        int col = 0;
        string productTypeCode = string.Empty;
        int index = 0;
        // The leading index column is read and discarded.
        row.GetColumn(col++, out index);
        row.GetColumn(col++, out productTypeCode);
        // There is no break, so every value from 0 to 9 is checked, and with no match eProductType
        // stays MAX.
        for (int i = 0; i < 10; i++)
        {
            if (((ePRODUCT_LIST)i).ToString() == productTypeCode)
            {
                eProductType = (ePRODUCT_LIST)i;
            }
        }
        row.GetColumn(col++, out ProductIcon);
        row.GetColumn(col++, out ProductTitleTextKey);
        row.GetColumn(col++, out ProductValueTextKey);
        row.GetColumn(col++, out ObjectName);
    }
}
