/*
 * Builds an enemy character from a kind row and a level, pulling its monster type, level stats,
 * attack type and drop table out of CharManager and ItemManager. SetEnemy fills these in order and
 * then calls CalStat, which copies the level stats into the base stat fields and applies buff
 * skill options. On death it rolls a drop into the inventory, pays the level's gold and tells the
 * battle room.
 */
using UnityEngine;

/// <summary>
/// 적일 경우
/// </summary>
public class Enemy : CharBase
{

	/// <summary>
	/// Filled from CharManager's shared counter; GetCharID returns this field, while code that
	/// holds a CharBase reference reads the base class member of the same name.
	/// </summary>
	private long m_charID;

	public MON_TYPE_INFO m_monTypeData;

	public MON_STAT_INFO m_statInfoData;

	// 공격 타입 : 단일 / 범위
	public ATTACK_TYPE_INFO m_attackTypeInfoData;

	public DropItemInfo m_dropItemData;


	/// <summary>
	/// 적일 경우
	/// </summary>
	public Enemy(CHARKIND_INFO kindInfo, int level)
	{
		// The owner is set before CreateEnemyCharObj runs, so the UI helper can reach this enemy.
		m_charUI.m_owner = this;
		m_charUI.CreateEnemyCharObj(kindInfo, level);

		SetEnemy(kindInfo, level);
	}

	public void SetEnemy(CHARKIND_INFO kindInfo, int level)
	{
		Init();

		m_charID = CSingleton<CharManager>.Instance.GetLastCharID();
		m_kindInfoData = kindInfo;

		// ============================= RunSpeed
		RunSpeed = kindInfo.RunSpeed;

		m_monTypeData = CSingleton<CharManager>.Instance.GetMonTypeData(kindInfo.CharCode);
		// 공격 타입 : 단일 / 범위
		m_attackTypeInfoData = m_kindInfoData.AttackTypeInfoData;

		m_statInfoData = CSingleton<CharManager>.Instance.GetMonStatInfoData(m_kindInfoData.GetMonTypeCode(), level);

		// If no stats exist for this type and level, the method stops here, leaving the drop data,
		// attack delay, skill slots and calculated stats unset.
		if (m_statInfoData == null)
		{
			MessageManager.LogError(string.Format("NotExists MonStatInfo{0}, {1}", kindInfo.GetMonTypeCode(), level));
			return;
		}
		m_dropItemData = CSingleton<ItemManager>.Instance.GetDropItemInfo(m_statInfoData.DropItemCode);

		m_attackTimer.SetDelayTime(m_monTypeData.AttackDelay);

		// 아닐 수도 있음.. (자동생성인데 사용자 스킬같이..)
		for (int i = 0; i < m_monTypeData.SkillUnique.Length; ++i)
		{
			SetSkillSlot(i, m_monTypeData.SkillUnique[i], m_monTypeData.SkillLevel[i]);
		}

		CalStat();
		SetFullEnerge();

		m_charUI.SetEnemyObjInfo();
		m_charUI.RefleshBuffIcon();
	}

	public void SetMonStat(MON_STAT_INFO monStatInfo)
	{
		// Ally type and the stat reset run before the null check, so a null row still gives an
		// enemy with reset stats.
		m_allyType = eALLY.ENEMY;
		InitStat();

		if (monStatInfo == null)
			return;

		m_level = monStatInfo.Level;
		m_maxHP = monStatInfo.HP;
		m_maxMP = monStatInfo.MP;
		m_damage = monStatInfo.Damage;
		m_defence = monStatInfo.Defence;
		m_magicDefence = monStatInfo.MagicDefence;
		m_criticalRate = monStatInfo.CriticalRate;
		m_criticalDamage = monStatInfo.CriticalDamage;
	}

	public override void CalStat()
	{
		SetMonStat(m_statInfoData);

		// 적은 Skill Info Data가 없어서 바로 적용
		m_baseState.SetStat(this);
		CalStatSkillOption(m_baseState, OPTION_ACT_TIMMING.BUFF);
	}

	public long GetDamage()
	{
		return m_damage;
	}

	public long GetCharID()
	{
		return m_charID;
	}

	public override float GetAttackRange()
	{
		return m_monTypeData.AttackRange;
	}

	public override void SetDie()
	{
		m_charUI.CreateDropItem();

		CSingleton<PlayerRepository>.Instance.AddMoney(m_statInfoData.Gold);

		// 화면 해제
		m_charUI.SetEnemyDie();
	}

	public override void SetDieAnimationEnd()
	{
		Init();
	}

	public Item GetRandDropItem()
	{
		Item item = m_dropItemData.GetRandDropItem();
		return item;
	}
}
