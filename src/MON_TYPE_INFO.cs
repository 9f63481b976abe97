/*
 * Loads per-monster type rows, each holding attack timing, range, a global cooldown and three
 * skill slots, and registers each one with CharManager. CHARKIND_INFO.GetMonTypeCode later asks
 * CharManager for this data by character code.
 */
using UnityEngine;

public class MON_TYPE_INFO
{
    public string CharCode;
    public string MonTypeCode;
    public float AttackSpeed;
    public float AttackRange;
    public float AttackDelay;
    public int GlobalSkillCoolTime = 0;

    public int[] SkillUnique = new int[3];
    public int[] SkillLevel = new int[3];

    public MON_TYPE_INFO()
    {

    }
    void Init()
    {
        CharCode = string.Empty;
        MonTypeCode = string.Empty;
    }
    public void SetData(CDataReader.Row row)
    {
        Init();

        int column = 0;
        row.GetColumn(column++, out CharCode);
        row.GetColumn(column++, out MonTypeCode);
        row.GetColumn(column++, out AttackSpeed);
        row.GetColumn(column++, out AttackRange);
        row.GetColumn(column++, out AttackDelay);
        row.GetColumn(column++, out GlobalSkillCoolTime);

        // Both codes are lowercased, as CHARKIND_INFO.CharCode and MON_STAT_INFO.MonTypeCode are,
        // so codes across these tables share one case.
        CharCode = CharCode.ToLower();
        MonTypeCode = MonTypeCode.ToLower();

        // Skill columns alternate id and level: columns 6 and 7 fill slot 0, 8 and 9 fill slot 1,
        // and 10 and 11 fill slot 2.
        for (int i = 0; i < SkillUnique.Length; ++i)
        {
            row.GetColumn(column++, out SkillUnique[i]);
            row.GetColumn(column++, out SkillLevel[i]);
        }

    }


}

public class Table_MON_TYPE_INFO : CTableBase
{
    public Table_MON_TYPE_INFO()
        : base("char/mon_type_info", true)
    {

    }
    public override bool ParseDataFromNDT(CDataReader dr)
    {
        foreach (CDataReader.Row row in dr)
        {
            MON_TYPE_INFO data = new MON_TYPE_INFO();
            data.SetData(row);

            CSingleton<CharManager>.Instance.AddMonTypeData(data);
        }

        return true;
    }
}
