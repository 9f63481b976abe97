/*
 * Loads attack-type rows from a data table into ATTACK_TYPE_INFO records and hands each one to
 * BattleManager. SetData reads four columns in order and converts the second column from its text
 * name to an eATTACK_TYPE. When no name matches, it logs an error.
 */
using UnityEngine;

public class ATTACK_TYPE_INFO
{
    public string AttackTypeCode = string.Empty;
    /// <summary>
    /// MAX doubles as the "not matched" marker, which is checked after parsing.
    /// </summary>
    public eATTACK_TYPE eAttackType = eATTACK_TYPE.MAX;
    public string BulletTypeCode = string.Empty;
    public string HitEffectCode = string.Empty;

    public ATTACK_TYPE_INFO()
    {

    }
    public void Init()
    {
        AttackTypeCode = string.Empty;
        BulletTypeCode = string.Empty;
        HitEffectCode = string.Empty;
    }
    public void SetData(CDataReader.Row row)
    {
        Init();

        int column = 0;
        string attackType = string.Empty;
        row.GetColumn(column++, out AttackTypeCode);
        row.GetColumn(column++, out attackType);
        row.GetColumn(column++, out BulletTypeCode);
        row.GetColumn(column++, out HitEffectCode);

        // Only enum values 0 to 3 are compared with the name text, so on a fresh record any other
        // name leaves eAttackType at MAX and triggers the error log below.
        for(int i = 0; i < 4; ++i)
        {
            if (attackType == ((eATTACK_TYPE)i).ToString())
            {
                eAttackType = (eATTACK_TYPE)i;
            }
        }

        if (eAttackType == eATTACK_TYPE.MAX)
        {
            MessageManager.LogError("Error ATTACK_TYPE_INFO {0} - eATTACK_TYPE {1}", AttackTypeCode, attackType);
        }
    }
}

public class Table_ATTACK_TYPE_INFO : CTableBase
{
    public Table_ATTACK_TYPE_INFO()
        : base("battle/attacktype_info", true)
    {

    }

    public override bool ParseDataFromNDT(CDataReader dr)
    {
        foreach (CDataReader.Row row in dr)
        {
            ATTACK_TYPE_INFO data = new ATTACK_TYPE_INFO();
            data.SetData(row);

            CSingleton<BattleManager>.Instance.AddAttackTypeInfoData(data);
        }

        return true;
    }
}
