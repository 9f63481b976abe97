/*
 * Holds one skill option: a type, the type data looked up for it, and an integer value, read from
 * and written to the "optiontype" and "value" XML attributes. SetOption fetches InfoData from the
 * OptionManager singleton, and its action timing decides which apply method will act. Each apply
 * method returns early unless its timing matches, then switches on the type and changes stats on a
 * CharBase or adds to totals on the SkillInfo. Percent options count in 1/10000 of a base value,
 * so 1500 means 15 percent. Endure passes endure options to ActiveOption or EndureAttackOption,
 * which run their own timing checks.
 */
using System.Xml;

public class SkillOption
{
	public eOPTION_TYPE_INFO			eOptionType;						// 옵션 Type Enum
	public OPTIONTYPE_INFO				InfoData;							// 옵션 Type에 의해 개별 정의됨
	public int							Value;								// 옵션값

	public SkillOption()
	{
	}

	public SkillOption(XmlNode ItemElement)
	{
		int eType = 0;
		// The attribute is read as an int and cast straight to the enum.
		XMLRead.GetAttribute(ItemElement, "optiontype", out eType);
		eOptionType = (eOPTION_TYPE_INFO)eType;

		XMLRead.GetAttribute(ItemElement, "value", out Value);
		// For NONE, SetOption returns before the lookup, so InfoData stays null and every apply
		// method treats the option as inactive.
		SetOption(eOptionType, Value);
	}

	public void WriteXML(XMLWrite loader, XmlElement ItemListElement)
	{
		XmlElement ItemListElement1 = loader.CreateElement(ItemListElement, "SkillOption");
		// The type is written as its integer value, the same form the XML constructor reads back.
		ItemListElement1.SetAttribute("optiontype", ((int)eOptionType).ToString());
		ItemListElement1.SetAttribute("value",		Value.ToString());
	}

	public OPTION_ACT_TIMMING GetActionTimming()
	{
		// A null InfoData means SetOption never resolved a type, and that reads as NONE timing.
		if (InfoData == null) return OPTION_ACT_TIMMING.NONE;
		return InfoData.eActiveTimming;
	}

	// 옵션정보에 옵션값 입력
	public void SetOption(eOPTION_TYPE_INFO eType, int value)
	{
		if (eType == eOPTION_TYPE_INFO.NONE) return;

		eOptionType = eType;
		// The looked-up data supplies eActiveTimming, which gates every apply method.
		InfoData	= CSingleton<OptionManager>.Instance.GetOptionTypeData(eOptionType);
		Value		= value;
	}

	// 게임틱에서 불러지기에 State마다 체크가 필요없기에 메소드별 나눔.
	// baseStat - 옵션주체의 최초베이스값
	// target - 베이스 CharBase
	# region BUFF_OPTION
	// 버프용 옵션
	public void	BuffOption(SkillInfo skillInfo, CharBase baseStat, CharBaseStat targetBase, CharBase target)
	{
		if (eOptionType == eOPTION_TYPE_INFO.NONE) return;
		// Both BUFF and CAL_BASE_STAT timings are accepted here.
		if (GetActionTimming() != OPTION_ACT_TIMMING.BUFF
		&&	GetActionTimming() != OPTION_ACT_TIMMING.CAL_BASE_STAT) return;

		switch (eOptionType)
		{
		case eOPTION_TYPE_INFO.BUFF_CRITICAL_RATE:		target.m_criticalRate	+= Value;				break;
		case eOPTION_TYPE_INFO.BUFF_CRITICAL_DAMAGE:	target.m_criticalDamage	+= Value;				break;
		case eOPTION_TYPE_INFO.BUFF_ATTACK:				target.m_damage			+= Value;				break;
		// The percent is taken of baseStat, not of the target. Multiplying before dividing keeps
		// precision, and the result truncates: damage 2000 with Value 500 adds 2000*500/10000 =
		// 100.
		case eOPTION_TYPE_INFO.BUFF_ATTACK_P:			target.m_damage			+= baseStat.m_damage  * Value / 10000;	break;
		case eOPTION_TYPE_INFO.BUFF_DEFENSE:				target.m_defence		+= Value;				break;
		case eOPTION_TYPE_INFO.BUFF_DEFENSE_P:			target.m_defence		+= baseStat.m_defence * Value / 10000;	break;
		case eOPTION_TYPE_INFO.BUFF_MAX_HP:
				// Current HP rises with max HP, so the added capacity is filled at once.
				target.m_maxHP			+= Value; 
				target.m_hp				+= Value;
				break;
		case eOPTION_TYPE_INFO.BUFF_MAX_HP_P:
				target.m_maxHP			+= baseStat.m_maxHP * Value / 10000;
				target.m_hp				+= baseStat.m_maxHP * Value / 10000;
				break;
		case eOPTION_TYPE_INFO.BUFF_STR:				target.m_STR			+= Value;			break;
		case eOPTION_TYPE_INFO.BUFF_DEX:				target.m_DEX			+= Value;			break;
		case eOPTION_TYPE_INFO.BUFF_INT:				target.m_INT			+= Value;			break;
		case eOPTION_TYPE_INFO.BUFF_VIT:				target.m_VIT			+= Value;			break;
		// These cases assign rather than add, so the last option applied decides the value.
		case eOPTION_TYPE_INFO.BUFF_HP_SUCKING:			target.m_suckingHP		 = Value;			break;
		case eOPTION_TYPE_INFO.BUFF_HP_SUCKING_P:		target.m_suckingHP_p	 = Value;			break;
		case eOPTION_TYPE_INFO.BUFF_STUN_RATE:
			target.m_sturnRate	 = Value;
			// DurationTime is compared and stored divided by 100, so a duration of 300 becomes
			// 3.0 seconds of stun.
			if (skillInfo != null
			&&	skillInfo.SkillDetailData.DurationTime / 100.0f > target.m_fSturnTime)
				target.m_fSturnTime	 = skillInfo.SkillDetailData.DurationTime / 100.0f;
			break;

		case eOPTION_TYPE_INFO.BUFF_KNOCK_BACK_RATE:	target.m_nockBackRate	 = Value;			break;
		}
	}
	# endregion

	// 액티브 옵션
	// 기준이 될 베이스 스탯, 옵션 Target
	# region ACTIVE_OPTION
	public void	ActiveOption(SkillInfo skillInfo, CharBaseStat ownerStat, CharBase target)
	{
		// Only NONE timing is rejected here, so any other timing passes, including the endure
		// heals routed in from Endure.
		if (eOptionType == eOPTION_TYPE_INFO.NONE
		|| GetActionTimming() == OPTION_ACT_TIMMING.NONE) return;

		switch (eOptionType)
		{
		// 회복
		case eOPTION_TYPE_INFO.HEAL:
		case eOPTION_TYPE_INFO.ENDURE_HEAL:
			target.AddHP(Value);
			// skillInfo must be non-null here, because the heal is added to its m_targetHeal
			// total.
			skillInfo.m_targetHeal	+= Value;
			break;
		case eOPTION_TYPE_INFO.HEAL_P_ATTACK:
		case eOPTION_TYPE_INFO.ENDURE_HEAL_P: {
				long heal = 0;
				// The heal stays 0 unless both owner damage and Value are positive. For example,
				// damage 1000 with Value 2500 heals 250.
				if (ownerStat.m_damage > 0 && Value > 0)
					heal = ownerStat.m_damage * Value / 10000;

				target.AddHP(heal);
				skillInfo.m_targetHeal	+= heal;
			}
			break;
		}
	}
	# endregion

	// ACTION_OPTION
	# region OWNER_ATTACK_ACTION
	// 조건에 의한 공격 액션
	public void	AttackOption(SkillInfo skillInfo, CharBase ownerStat, CharBase target)
	{
		if (eOptionType == eOPTION_TYPE_INFO.NONE) return;
		if (GetActionTimming() != OPTION_ACT_TIMMING.ATTACK
		&&	GetActionTimming() != OPTION_ACT_TIMMING.ENDURE) return;
		// Both characters are dereferenced below, so either being null ends the call.
		if (ownerStat == null || target == null) return;

		switch (eOptionType)
		{
		// 대상의 실드 피격 데미지 % ... 추가 피격 데미지 적용
		case eOPTION_TYPE_INFO.ATTACK_DAMAGE_P :
			{
				long damage = ownerStat.m_damage * Value / 10000;
				// The extra hit is a share of the owner's damage and reuses the skill's current
				// m_attackResult.
				ownerStat.SetAttack(target, damage, skillInfo.m_attackResult);
			}
			break;
		}
	}
	# endregion

	# region OWNER_ENDURE_ACTION
	// 조건에 의한 무적시 공격
	public void	EndureAttackOption(SkillInfo skillInfo, CharBaseStat ownerStat, CharBase target)
	{
		if (eOptionType == eOPTION_TYPE_INFO.NONE) return;
		if (GetActionTimming() != OPTION_ACT_TIMMING.ATTACK
		&&	GetActionTimming() != OPTION_ACT_TIMMING.ENDURE) return;
		if (ownerStat == null || target == null) return;

		switch (eOptionType)
		{
		// 대상의 실드 피격 데미지 % ... 추가 피격 데미지 적용
		case eOPTION_TYPE_INFO.ENDURE_DAMAGE_P :
			{
				long damage = ownerStat.m_damage * Value / 10000;
				// SetDamaged returns the damage actually applied, and that amount goes into
				// m_attackResult, which is created on first use.
				long realDamage = target.SetDamaged(ownerStat, damage, false);
				if (skillInfo.m_attackResult == null) skillInfo.m_attackResult = new DAMAGE_DETAIL();
				skillInfo.m_attackResult.Damage += realDamage;
			}
			break;
		}
	}
	# endregion

	# region ATTACK_AFTER
	public void	AttackAfterOption(SkillInfo skillInfo, CharBase ownerStat, CharBase target, long damage)
	{
		// Only ATTACK_AFTER options act here, after the hit's damage is known.
		if (eOptionType == eOPTION_TYPE_INFO.NONE
		|| GetActionTimming() != OPTION_ACT_TIMMING.ATTACK_AFTER) return;

		switch (eOptionType)
		{
		// 공격당 흡혈 고정 수치 
		case eOPTION_TYPE_INFO.HP_SUCKING:
			ownerStat.AddHP(Value);
			skillInfo.m_ownerHeal	+= Value;
			break;

		// 공격당 흡혈 n%	-> 특정값의 흡혈
		case eOPTION_TYPE_INFO.HP_SUCKING_P:
			// The drain is a share of the damage passed in: 800 damage with Value 1000 restores 80
			// HP.
			long sucking = damage * Value / 10000;
			ownerStat.AddHP(sucking);
			skillInfo.m_ownerHeal	+= sucking;
			break;

		// 공격당 특정확률로 스턴	- m_sturnRate에 적용됨
		case eOPTION_TYPE_INFO.STUN_ON:;		break;
		case eOPTION_TYPE_INFO.KNOCK_BACK_ON:;	break;
		}
	}
	#endregion

	#region ENDURE_STATE_ACTION
	// 무적시 발생하는 옵션들
	public void	Endure(SkillInfo skillInfo, CharBaseStat ownerStat, CharBase target)
	{
		// Endure has no gate of its own. The called methods check timing, so the heals need
		// non-NONE timing and the damage option needs ATTACK or ENDURE timing.
		switch (eOptionType)
		{
		// 조건에 의한 치료
		case eOPTION_TYPE_INFO.ENDURE_HEAL :
		case eOPTION_TYPE_INFO.ENDURE_HEAL_P : 
			ActiveOption(skillInfo, ownerStat, target);
			break;

		// 조건에 의한 무적시 피격 액션
		case eOPTION_TYPE_INFO.ENDURE_DAMAGE_P : 
			EndureAttackOption(skillInfo, ownerStat, target);
			break;
		}
	}
	#endregion
}
