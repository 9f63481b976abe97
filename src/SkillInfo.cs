/*
 * Represents one skill at one level, as owned by a character. It bundles the skill's base, detail
 * and attack type data with optional duration and cooldown timers, and runs the skill's options
 * according to their timing. SetSkill must be called first, because the other methods read
 * SkillDetailData without a null check. ActiveSkill walks the option list once: buff-type and
 * endure options register the skill as a buff on the target, while the other options apply
 * immediately. ActiveAttackAfter, Endure and ActiveBuff later re-run only the options of a single
 * timing. m_targetHeal, m_ownerHeal and m_attackResult hold per-activation results and are cleared
 * by InitResult.
 */
using UnityEngine;

public class SkillInfo
{
	public BATTLESKILL_BASE SkillBaseData;
	public BATTLESKILL_DETAIL SkillDetailData;
	public ATTACK_TYPE_INFO AttackTypeData;
	public FrameTimer m_durationTimer;
	public FrameTimer m_delayTimer;

	/// <summary>
	/// A snapshot of the owner's stats, taken at the first ENDURE activation and passed to every
	/// later Endure call.
	/// </summary>
	CharBaseStat m_ownerCharStat;
	/// <summary>
	/// Created lazily by the first ATTACK option and then reused. Its Damage is what
	/// same-activation ATTACK_AFTER options receive.
	/// </summary>
	public DAMAGE_DETAIL m_attackResult;
	public long m_targetHeal;
	public long m_ownerHeal;

	public SkillInfo()
	{
	}

	public void SetSkill(int skillUnique, int level)
	{
		SetSkill (CSingleton<SkillManager>.Instance.GetSkillData (skillUnique), level);
	}

	public void SetSkill(BATTLESKILL_BASE skillBaseData, int level)
	{
		SkillBaseData = skillBaseData;
		SkillDetailData = skillBaseData.GetSkillDetail(level);
		AttackTypeData = CSingleton<BattleManager>.Instance.GetAttackTypeInfoData(SkillBaseData.AttackTypeCode);

		// Durations and cooldowns are divided by 100 before building the timer. DurationTime is a
		// long, so 150 becomes 1, but CoolTime is a float, so 150 becomes 1.5. A timer is only
		// created when the value is positive; otherwise the field is left as it was.
		if (SkillDetailData.DurationTime > 0) {
			m_durationTimer = new FrameTimer ((SkillDetailData.DurationTime / 100), false);
		}
		if (SkillDetailData.CoolTime > 0) {
			m_delayTimer = new FrameTimer (SkillDetailData.CoolTime / 100, false);
		}

		InitResult ();
	}

	public void InitResult()
	{
		m_targetHeal = 0;
		m_ownerHeal = 0;
		if (m_attackResult != null) {
			m_attackResult.Init();
		}
	}

	public bool IsValid()
	{
		if (SkillBaseData == null || SkillDetailData == null) {
			return false;
		}

		return true;
	}

	public bool IsExistActTimming(OPTION_ACT_TIMMING actTimming)
	{
		for (int i = 0; i < SkillDetailData.listSkillOption.Count; ++i) {
			if (SkillDetailData.listSkillOption[i].GetActionTimming() == actTimming)
				return true;
		}

		return false;
	}
	
	/// <summary>
	/// A skill with no duration timer never ends by time.
	/// </summary>
	public bool IsEnd()
	{
		if (m_durationTimer == null)
			return false;

		return m_durationTimer.IsEnd ();
	}

	public void TimerReset()
	{
		if (m_durationTimer == null)
			return;

		m_durationTimer.SetEndTime ();
	}

	void ShowResult(CharBase owner, CharBase target)
	{
		// Clears the accumulated results after each activation, so they only hold values while
		// ActiveSkill or Endure is running.
		InitResult ();
	}

	/// <summary>
	/// Applies each option of the given timing to baseStat through BuffOption. The return value is
	/// always false.
	/// </summary>
	public bool ActiveBuff(CharBase ownerStat, CharBaseStat baseStat, CharBase target, OPTION_ACT_TIMMING actTimming)
	{
		for (int i = 0; i < SkillDetailData.listSkillOption.Count; ++i) {
			if (SkillDetailData.listSkillOption[i].GetActionTimming() != actTimming)
				continue;
			SkillDetailData.listSkillOption[i].BuffOption(this, ownerStat, baseStat, target);
		}

		return false;
	}

	/// <summary>
	/// 기술 발동
	/// </summary>
	public void ActiveSkill(CharBase owner, CharBase target) {
		bool bBuff = false;
		// A single roll, on a 10000 scale, is shared by all options flagged IsAbnormalSkillRate,
		// so those options all apply or all skip together.
		bool bApply = NumTool.IsRandomSuccess (SkillDetailData.AbnormalRate, 10000);
		for (int i = 0; i < SkillDetailData.listSkillOption.Count; ++i) {
			if (SkillDetailData.listSkillOption[i].GetActionTimming() == OPTION_ACT_TIMMING.NONE 
			    || SkillDetailData.listSkillOption[i].eOptionType == eOPTION_TYPE_INFO.NONE)
				continue;

			if (SkillDetailData.listSkillOption [i].InfoData.IsAbnormalSkillRate && !bApply)
				continue;

			// 일직 연산 능력치들을 한번에 처리한다.
			if (SkillDetailData.listSkillOption[i].GetActionTimming() == OPTION_ACT_TIMMING.CAL_BASE_STAT 
			    || SkillDetailData.listSkillOption[i].GetActionTimming() == OPTION_ACT_TIMMING.BUFF) {
				// bBuff ensures target.AddBuff runs at most once per activation, however many buff
				// or endure options the skill has.
				if (!bBuff) {
					target.AddBuff(this);
					bBuff = true;
				}

				// A run of consecutive BUFF/CAL_BASE_STAT options triggers CalStat only once,
				// after the last of them. For example, with [BUFF_ATTACK, BUFF_STR, HEAL], CalStat
				// runs after BUFF_STR; with [BUFF_ATTACK, HEAL, BUFF_STR], it runs twice.
				if (SkillDetailData.listSkillOption.Count > i+1 
				    && (SkillDetailData.listSkillOption[i+1].GetActionTimming() == OPTION_ACT_TIMMING.CAL_BASE_STAT
				    || SkillDetailData.listSkillOption[i+1].GetActionTimming() == OPTION_ACT_TIMMING.BUFF)) {
					continue;
				} else {
					target.CalStat();
				}
			} else if (SkillDetailData.listSkillOption[i].GetActionTimming() == OPTION_ACT_TIMMING.ENDURE) {
				// 버프 걸기
				if (!bBuff) {
					target.AddBuff(this);
					bBuff = true;
				}

				// The owner snapshot is taken only once per SkillInfo, so later activations reuse
				// the first one.
				if (m_ownerCharStat == null) {
					m_ownerCharStat = new CharBaseStat();
					m_ownerCharStat.SetStat(owner);
				}
			} else if (SkillDetailData.listSkillOption[i].GetActionTimming() == OPTION_ACT_TIMMING.ACTIVE) {
				SkillDetailData.listSkillOption[i].ActiveOption(this, owner, target);
			} else if (SkillDetailData.listSkillOption[i].GetActionTimming() == OPTION_ACT_TIMMING.ATTACK) {
				if (m_attackResult == null) {
					m_attackResult = new DAMAGE_DETAIL();
				}
				SkillDetailData.listSkillOption[i].AttackOption(this, owner, target);
			} else if (SkillDetailData.listSkillOption[i].GetActionTimming() == OPTION_ACT_TIMMING.ATTACK_AFTER) {
				// List order matters here. This uses the damage from earlier ATTACK options in the
				// list, or 0 if no ATTACK option has ever created m_attackResult.
				SkillDetailData.listSkillOption[i].AttackAfterOption(this, owner, target, m_attackResult != null ? m_attackResult.Damage : 0);
			}
		}

		ShowResult (owner, target);
	}

	public void ActiveAttackAfter(CharBase owner, CharBase damagedTarget, long damage)
	{
		// This makes a separate abnormal roll, independent of the one made in ActiveSkill.
		bool bApply = NumTool.IsRandomSuccess (SkillDetailData.AbnormalRate, 10000);
		for (int i = 0; i < SkillDetailData.listSkillOption.Count; ++i) {
			if (SkillDetailData.listSkillOption[i].GetActionTimming() != OPTION_ACT_TIMMING.ATTACK_AFTER)
				continue;
			
			if (SkillDetailData.listSkillOption [i].InfoData.IsAbnormalSkillRate && !bApply)
				continue;

			SkillDetailData.listSkillOption[i].AttackAfterOption(this, owner, damagedTarget, damage);
	   }
	}

	public void Endure(CharBase target)
	{
		for (int i = 0; i < SkillDetailData.listSkillOption.Count; ++i) {
			if (SkillDetailData.listSkillOption[i].GetActionTimming() != OPTION_ACT_TIMMING.ENDURE)
				continue;

			// m_ownerCharStat is still null unless ActiveSkill has already processed an ENDURE
			// option.
			SkillDetailData.listSkillOption[i].Endure(this, m_ownerCharStat, target);
		}

		ShowResult (null, target);
	}
}
