using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Battle constants from battle_constant, the attack types by code and the damage cut by level gap.
/// Rates use the 10000 scale.
/// </summary>
public class BattleManager : CSingleton<BattleManager>
{
	public int STR_STAT_DAMAGE_RATE;
	public float BASE_ATTACKSPEED;
	public int DEX_STAT_DAMAGE_RATE;
	public int INT_STAT_DAMAGE_RATE;
	public int LEVEL_DAMAGE_RATE;
	public int PLUS_DEFENCE_RATE;
	public int LEVEL_DEFENCE_RATE;
	public int MAX_HP_RATE;
	public int MAX_MP_RATE;
	public int HP_RECOVERY_VALUE;
	public int MP_RECOVERY_VALUE;
	public int PHYSICAL_DEFENSE_RATE;
	public int MAGIC_DEFENSE_RATE;
	public int BASE_DAMAGE_VALUE;
	public int BASE_CRITICAL_RATE;
	public int BASE_CRITICAL_DAMAGE;
	public int WARRIOR_SKILL_UNIQUE1;
	public int WARRIOR_SKILL_UNIQUE2;
	public int WARRIOR_SKILL_UNIQUE3;
	public int WARRIOR_SKILL_UNIQUE4;
	public int ARCHER_SKILL_UNIQUE1;
	public int ARCHER_SKILL_UNIQUE2;
	public int ARCHER_SKILL_UNIQUE3;
	public int ARCHER_SKILL_UNIQUE4;
	public int MON_HP_RECOVERY_RATE;
	public int MON_MP_RECOVERY_RATE;

	Dictionary<string, ATTACK_TYPE_INFO> m_listAttackTypeInfo = new Dictionary<string, ATTACK_TYPE_INFO>();
	List<LEVEL_DEFENCE_RATE> m_listLevelDefenceRate = new List<LEVEL_DEFENCE_RATE>();

	private BattleManager()
	{
	}

	/// <summary>
	/// Must run before the char, item and skill tables, which look up attack types while parsing.
	/// </summary>
	public bool Initialize()
	{
		new Table_ATTACK_TYPE_INFO();
		new Table_LEVEL_DEFENCE_RATE();

		return true;
	}

	public void AddAttackTypeInfoData(ATTACK_TYPE_INFO data)
	{
		if (m_listAttackTypeInfo.ContainsKey(data.AttackTypeCode))
		{
			MessageManager.LogError("AddAttackTypeInfoData Already Exist {0}", data.AttackTypeCode);
			return;
		}
		m_listAttackTypeInfo.Add(data.AttackTypeCode, data);
	}

	public ATTACK_TYPE_INFO GetAttackTypeInfoData(string attackTypeCode)
	{
		if (!m_listAttackTypeInfo.ContainsKey(attackTypeCode)) return null;
		return m_listAttackTypeInfo[attackTypeCode];
	}

	public void AddLevelDefenceRateData(LEVEL_DEFENCE_RATE data)
	{
		m_listLevelDefenceRate.Add(data);
	}

	/// <summary>
	/// Rows in ascending level: the rate of the last row whose level is not above the gap (defender
	/// level minus attacker level), 0 below the first row.
	/// </summary>
	public int GetLevelDefenceRate(int levelGap)
	{
		int rate = 0;
		for (int i = 0; i < m_listLevelDefenceRate.Count; i++)
		{
			if (levelGap < m_listLevelDefenceRate[i].level) break;
			rate = m_listLevelDefenceRate[i].rate;
		}
		return rate;
	}
}
