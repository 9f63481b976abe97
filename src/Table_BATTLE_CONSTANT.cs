/*
 * Reads name-value rows from the battle constant table and writes each value onto the matching
 * BattleManager field. Every value is read from column 1 as an int, and only BASE_ATTACKSPEED is
 * scaled, by dividing it by 100 into a float. A name with no branch is logged with its value and
 * skipped. A repeated name overwrites the earlier one, so the last row parsed wins. Parsing
 * returns true even after logging errors.
 */
using UnityEngine;

public class Table_BATTLE_CONSTANT : CTableBase
{
    public Table_BATTLE_CONSTANT()
        : base("battle/battle_constant", true)
    {

    }
    public override bool ParseDataFromNDT(CDataReader dr)
    {
        // Each row is handled on its own, and nothing carries from one row to the next except the
        // BattleManager fields written.
        foreach (CDataReader.Row row in dr)
        {
            int column = 0;
            string name = string.Empty;
            row.GetColumn(column++, out name);

            int value = 0;
            // Every constant is read as an int, so the table cannot hold fractions directly, and
            // BASE_ATTACKSPEED is given in hundredths instead.
            row.GetColumn(column++, out value);

            // Names are compared exactly, so a difference in case or spacing in the table falls
            // through to the error branch.
            if (name == "STR_STAT_DAMAGE_RATE")
            {
                // The damage, defence and HP/MP constants are stored exactly as read, without the
                // division applied to BASE_ATTACKSPEED.
                CSingleton<BattleManager>.Instance.STR_STAT_DAMAGE_RATE = value;
            }
            else if (name == "BASE_ATTACKSPEED")
            {
                // For example, a table value of 150 stores 1.5. The float cast keeps the fraction
                // that integer division would drop.
                CSingleton<BattleManager>.Instance.BASE_ATTACKSPEED = (float)value / 100.0f;
            }
            else if (name == "DEX_STAT_DAMAGE_RATE")
            {
                CSingleton<BattleManager>.Instance.DEX_STAT_DAMAGE_RATE = value;
            }
            else if (name == "INT_STAT_DAMAGE_RATE")
            {
                CSingleton<BattleManager>.Instance.INT_STAT_DAMAGE_RATE = value;
            }
            else if (name == "LEVEL_DAMAGE_RATE")
            {
                CSingleton<BattleManager>.Instance.LEVEL_DAMAGE_RATE = value;
            }
            else if (name == "PLUS_DEFENCE_RATE")
            {
                CSingleton<BattleManager>.Instance.PLUS_DEFENCE_RATE = value;
            }
            else if (name == "LEVEL_DEFENCE_RATE")
            {
                CSingleton<BattleManager>.Instance.LEVEL_DEFENCE_RATE = value;
            }
            else if (name == "MAX_HP_RATE")
            {
                CSingleton<BattleManager>.Instance.MAX_HP_RATE = value;
            }
            else if (name == "MAX_MP_RATE")
            {
                CSingleton<BattleManager>.Instance.MAX_MP_RATE = value;
            }
            else if (name == "HP_RECOVERY_VALUE")
            {
                CSingleton<BattleManager>.Instance.HP_RECOVERY_VALUE = value;
            }
            else if (name == "MP_RECOVERY_VALUE")
            {
                CSingleton<BattleManager>.Instance.MP_RECOVERY_VALUE = value;
            }
            else if (name == "PHYSICAL_DEFENSE_RATE")
            {
                CSingleton<BattleManager>.Instance.PHYSICAL_DEFENSE_RATE = value;
            }
            else if (name == "MAGIC_DEFENSE_RATE")
            {
                CSingleton<BattleManager>.Instance.MAGIC_DEFENSE_RATE = value;
            }
            else if (name == "BASE_DAMAGE_VALUE")
            {
                CSingleton<BattleManager>.Instance.BASE_DAMAGE_VALUE = value;
            }
            else if (name == "BASE_CRITICAL_RATE")
            {
                CSingleton<BattleManager>.Instance.BASE_CRITICAL_RATE = value;
            }
            else if (name == "BASE_CRITICAL_DAMAGE")
            {
                CSingleton<BattleManager>.Instance.BASE_CRITICAL_DAMAGE = value;
            }
            else if (name == "WARRIOR_SKILL_UNIQUE1")
            {
                // The class skill slots store skill identifiers exactly as read.
                CSingleton<BattleManager>.Instance.WARRIOR_SKILL_UNIQUE1 = value;
            }
            else if (name == "WARRIOR_SKILL_UNIQUE2")
            {
                CSingleton<BattleManager>.Instance.WARRIOR_SKILL_UNIQUE2 = value;
            }
            else if (name == "WARRIOR_SKILL_UNIQUE3")
            {
                CSingleton<BattleManager>.Instance.WARRIOR_SKILL_UNIQUE3 = value;
            }
            else if (name == "WARRIOR_SKILL_UNIQUE4")
            {
                CSingleton<BattleManager>.Instance.WARRIOR_SKILL_UNIQUE4 = value;
            }
            else if (name == "ARCHER_SKILL_UNIQUE1")
            {
                CSingleton<BattleManager>.Instance.ARCHER_SKILL_UNIQUE1 = value;
            }
            else if (name == "ARCHER_SKILL_UNIQUE2")
            {
                CSingleton<BattleManager>.Instance.ARCHER_SKILL_UNIQUE2 = value;
            }
            else if (name == "ARCHER_SKILL_UNIQUE3")
            {
                CSingleton<BattleManager>.Instance.ARCHER_SKILL_UNIQUE3 = value;
            }
            else if (name == "ARCHER_SKILL_UNIQUE4")
            {
                CSingleton<BattleManager>.Instance.ARCHER_SKILL_UNIQUE4 = value;
            }
            else if (name == "MON_HP_RECOVERY_RATE")
            {
                // The monster recovery rates are also stored unscaled.
                CSingleton<BattleManager>.Instance.MON_HP_RECOVERY_RATE = value;
            }
            else if (name == "MON_MP_RECOVERY_RATE")
            {
                CSingleton<BattleManager>.Instance.MON_MP_RECOVERY_RATE = value;
            }
            else
            {
                // The message includes both the unrecognised name and the value read for it.
                MessageManager.LogError(string.Format("Table_BATTLE_CONSTANT Error {0} {1}", name, value));
            }
        }

        return true;
    }
}
