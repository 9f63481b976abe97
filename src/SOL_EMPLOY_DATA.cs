/*
 * Loads rows describing which characters can be employed, at which grade and inn level, with a
 * visit rate and a pay type. Each row is added to SolEmployManager.
 */
using UnityEngine;

public class SOL_EMPLOY_DATA
{
    public string CharCode = string.Empty;
    public byte SolGrade = 0;
    public int InnLevel = 0;
    public int VisitRate = 0;
    public ePAY_TYPE ePayType;

    public SOL_EMPLOY_DATA()
    {
        
    }

    public void SetData(CDataReader.Row row)
    {
        int column = 0;
        string payType = string.Empty;

        row.GetColumn(column++, out CharCode);
        // Columns 1 and 5 are skipped unread, so SolGrade comes from column 2 and payType from
        // column 6.
        column++;
        row.GetColumn(column++, out SolGrade);
        row.GetColumn(column++, out InnLevel);
        row.GetColumn(column++, out VisitRate);
        column++;
        row.GetColumn(column++, out payType);

        // Only the exact uppercase texts GOLD and GEM are recognised, and anything else leaves
        // ePayType at its default value.
        if (payType == "GOLD")
        {
            ePayType = ePAY_TYPE.GOLD;
        }
        else if (payType == "GEM")
        {
            ePayType = ePAY_TYPE.GEM;
        }
    }
}

public class Table_SOL_EMPLOY_DATA : CTableBase
{
    public Table_SOL_EMPLOY_DATA()
        : base("char/sol_employ", true)
    {

    }

    public override bool ParseDataFromNDT(CDataReader dr)
    {
        foreach (CDataReader.Row row in dr)
        {
            SOL_EMPLOY_DATA data = new SOL_EMPLOY_DATA();
            data.SetData(row);

            CSingleton<SolEmployManager>.Instance.AddCanEmployData(data);
        }

        return true;
    }
}
