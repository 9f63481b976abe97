/*
 * Loads the experience table, one level and its experience value per row, into CharManager in
 * table order.
 */
using UnityEngine;

public class LEVEL_EXP
{
    public int Level = 0;
    /// <summary>
    /// Exp is a long, so the table can hold values beyond the int range.
    /// </summary>
    public long Exp = 0;

    public LEVEL_EXP()
    {

    }
    void Init()
    {
        Level = 0;
        Exp = 0;
    }
    public void SetData(CDataReader.Row row)
    {
        Init();

        int column = 0;
        row.GetColumn(column++, out Level);
        row.GetColumn(column++, out Exp);
    }
}

public class Table_LEVEL_EXP : CTableBase
{
    public Table_LEVEL_EXP()
        : base("char/level_exp", true)
    {

    }
    public override bool ParseDataFromNDT(CDataReader dr)
    {
        foreach (CDataReader.Row row in dr)
        {
            LEVEL_EXP data = new LEVEL_EXP();
            data.SetData(row);

            CSingleton<CharManager>.Instance.AddLevelExp(data);
        }

        return true;
    }
}
