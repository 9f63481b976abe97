/*
 * Loads level-to-defence-rate rows and hands each one to BattleManager. SetData resets both
 * fields, then reads level from column 0 and rate from column 1.
 */
using UnityEngine;

public class LEVEL_DEFENCE_RATE
{
    public int level = 0;
    public int rate = 0;

    public LEVEL_DEFENCE_RATE()
    {

    }
    public void Init()
    {
        level = 0;
        rate = 0;
    }
    public void SetData(CDataReader.Row row)
    {
        Init();

        int column = 0;
        row.GetColumn(column++, out level);
        row.GetColumn(column++, out rate);
    }
}

public class Table_LEVEL_DEFENCE_RATE : CTableBase
{
    public Table_LEVEL_DEFENCE_RATE()
        : base("char/level_defence_rate", true)
    {

    }
    public override bool ParseDataFromNDT(CDataReader dr)
    {
        foreach (CDataReader.Row row in dr)
        {
            LEVEL_DEFENCE_RATE data = new LEVEL_DEFENCE_RATE();
            data.SetData(row);

            CSingleton<BattleManager>.Instance.AddLevelDefenceRateData(data);
        }

        return true;
    }
}
