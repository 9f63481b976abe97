/*
 * Loads the employ gold cost table, where each row gives a level and five gold amounts. Each row
 * is added to SolEmployManager.
 */
using UnityEngine;

public class SOL_EMPLOY_GOLD_DATA
{
    public int Level = 0;

    public long[] NeedGold_Grade = new long[5];

    public SOL_EMPLOY_GOLD_DATA()
    {
        
    }

    public void SetData(CDataReader.Row row)
    {
        int column = 0;

        row.GetColumn(column++, out Level);
        // Columns 1 to 5 fill NeedGold_Grade[0] to [4] in order, so this loop bound and the array
        // length must stay equal.
        for (int i = 0; i < 5; ++i)
        {
            row.GetColumn(column++, out NeedGold_Grade[i]);
        }
    }
}

public class Table_SOL_EMPLOY_GOLD_DATA : CTableBase
{
    public Table_SOL_EMPLOY_GOLD_DATA()
        : base("char/sol_employgold", true)
    {

    }

    public override bool ParseDataFromNDT(CDataReader dr)
    {
        foreach (CDataReader.Row row in dr)
        {
            SOL_EMPLOY_GOLD_DATA data = new SOL_EMPLOY_GOLD_DATA();
            data.SetData(row);

            CSingleton<SolEmployManager>.Instance.AddEmployGoldData(data);
        }

        return true;
    }
}
