/*
 * Loads monster stat rows, each holding a mon-type code, a level and combat and reward values, and
 * registers each one with CharManager. SetData clears every field, reads twelve columns in a fixed
 * order, then lowercases MonTypeCode.
 */
using UnityEngine;

public class MON_STAT_INFO
{
    public string MonTypeCode;
    public int Level = 0;
    /// <summary>
    /// HP through Defence and MagicDefence are longs, while the critical, Exp and Gold values are
    /// ints, so the table's numbers must fit those widths.
    /// </summary>
    public long HP = 0;
    public long MP = 0;
    public long Damage = 0;
    public long Defence = 0;
    public long MagicDefence = 0;
    public int CriticalRate = 0;
    public int CriticalDamage = 0;
    public int Exp = 0;
    public int Gold = 0;
    public string DropItemCode;

    public MON_STAT_INFO()
    {

    }
    void Init()
    {
        MonTypeCode = string.Empty;
        Level = 0;
        HP = 0;
        MP = 0;
        Damage = 0;
        Defence = 0;
        MagicDefence = 0;
        CriticalRate = 0;
        CriticalDamage = 0;
        Exp = 0;
        Gold = 0;
        DropItemCode = string.Empty;
    }
    public void SetData(CDataReader.Row row)
    {
        Init();

        int column = 0;
        row.GetColumn(column++, out MonTypeCode);
        row.GetColumn(column++, out Level);
        row.GetColumn(column++, out HP);
        row.GetColumn(column++, out MP);
        row.GetColumn(column++, out Damage);
        row.GetColumn(column++, out Defence);
        row.GetColumn(column++, out MagicDefence);
        row.GetColumn(column++, out CriticalRate);
        row.GetColumn(column++, out CriticalDamage);
        row.GetColumn(column++, out Exp);
        row.GetColumn(column++, out Gold);

        // DropItemCode is the last column read, column 11.
        row.GetColumn(column++, out DropItemCode);

        // MON_TYPE_INFO also lowercases its MonTypeCode, so codes from both tables share one case.
        MonTypeCode = MonTypeCode.ToLower();
    }


}

public class Table_MON_STAT_INFO : CTableBase
{
    public Table_MON_STAT_INFO()
        : base("char/mon_stat_info", true)
    {

    }
    public override bool ParseDataFromNDT(CDataReader dr)
    {
        foreach (CDataReader.Row row in dr)
        {
            MON_STAT_INFO data = new MON_STAT_INFO();
            data.SetData(row);

            CSingleton<CharManager>.Instance.AddMonStatInfoData(data);
        }

        return true;
    }
}
