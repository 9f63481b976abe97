/*
 * Holds a character's combat numbers and the rules that change them. CharBaseStat is a plain stat
 * record. CharBase builds those stats from grade data and level (SetBaseStat, then CalBaseStat),
 * adds equipment with CalEquip, and keeps three buff lists: normal, endure and aura. Update runs
 * SkillUpdate, which expires buffs, ticks endure effects and charges MP for auras. SetAttack and
 * SetDamaged settle a hit: the critical roll, defence reduction, death, lifesteal, stun and
 * knockback. Screen output goes through the owned CharUI.
 */
using UnityEngine;
using System.Collections.Generic;


public class CharBaseStat
{
	public long m_charID;
	public int m_level = 1;
	public byte m_grade;
	
	public int m_STR;
	public int m_DEX;
	public int m_VIT;
	public int m_INT;
	
	public long m_maxHP;
	public long m_maxMP;

	public long m_defence;
	public long m_magicDefence;
	public long m_damage;
	public int m_criticalRate;
	public int m_criticalDamage;
	public float m_speed;

	public int m_sturnRate;
	public float m_fSturnTime;
	public int m_nockBackRate;

	public int m_suckingHP;
	public int m_suckingHP_p;

	/// <summary>
	/// Resets every stat to level 1, grade 1 and zero values. m_charID is left unchanged, so the
	/// identity survives a recalculation.
	/// </summary>
	public void InitStat()
	{
		m_level = 1;
		m_grade = 1;
		m_STR = 0;
		m_DEX = 0;
		m_VIT = 0;
		m_INT = 0;
		
		m_maxHP = 0;
		m_maxMP = 0;
		
		m_defence = 0;
		m_magicDefence = 0;
		m_damage = 0;
		m_criticalRate = 0;
		m_criticalDamage = 0;
		m_speed = 0;
		
		m_sturnRate = 0;
		m_fSturnTime = 0;
		m_nockBackRate = 0;
		
		m_suckingHP = 0;
		m_suckingHP_p = 0;
	}
	
	/// <summary>
	/// Copies every field, including m_charID, so afterwards the two records describe the same
	/// character.
	/// </summary>
	public void SetStat(CharBaseStat other)
	{
		m_charID = other.m_charID;
		m_level = other.m_level;
		m_grade = other.m_grade;
		
		m_STR = other.m_STR;
		m_DEX = other.m_DEX;
		m_VIT = other.m_VIT;
		m_INT = other.m_INT;
		
		m_maxHP = other.m_maxHP;
		m_maxMP = other.m_maxMP;
		
		m_defence = other.m_defence;
		m_magicDefence = other.m_magicDefence;
		m_damage = other.m_damage;
		m_criticalRate = other.m_criticalRate;
		m_criticalDamage = other.m_criticalDamage;
		m_speed = other.m_speed;
		
		m_sturnRate = other.m_sturnRate;
		m_fSturnTime = other.m_fSturnTime;
		m_nockBackRate = other.m_nockBackRate;
		
		m_suckingHP = other.m_suckingHP;
		m_suckingHP_p = other.m_suckingHP_p;
	}
}

public class CharBase : CharBaseStat
{
	public long m_hp;
	public long m_mp;
	
	public CHARKIND_INFO m_kindInfoData;

	public float RunSpeed;

	public CharBaseStat m_baseState = new CharBaseStat();
	
	public eALLY m_allyType;

	public List<SkillInfo> m_listBuff = new List<SkillInfo>();
	public List<SkillInfo> m_listEndureBuff = new List<SkillInfo>();
	public List<SkillInfo> m_listAuraBuff = new List<SkillInfo>();
	public FrameTimer m_attackTimer = new FrameTimer();
	public FrameTimer m_endureSkillTimer = new FrameTimer(1);

	public Dictionary<int, SkillInfo> m_skillSlot = new Dictionary<int, SkillInfo>();

	public CharUI m_charUI = new CharUI();

	public CharBase()
	{
	}
	
	/// <summary>
	/// The stats and buffs are reset before the UI is initialised, and the UI gets this character
	/// as its owner last.
	/// </summary>
	public void Init()
	{
		InitStat();
		InitBuff();
		m_charUI.Init();
		m_charUI.m_owner = this;
	}
	public void InitBuff()
	{
		m_listBuff.Clear();
		m_listEndureBuff.Clear();
		m_listAuraBuff.Clear();
	}

	/// <summary>
	/// The buff lists and m_skillSlot are assigned by reference, so after this call both characters
	/// share them and a change through either one shows in both. HP, MP and m_charUI are not
	/// copied.
	/// </summary>
	public void SetCharBase(CharBase other)
	{
		SetStat(other);
		
		m_kindInfoData = other.m_kindInfoData;
		
		m_listBuff = other.m_listBuff;
		m_listEndureBuff = other.m_listEndureBuff;
		m_listAuraBuff = other.m_listAuraBuff;

		m_skillSlot = other.m_skillSlot;
	}

	public void SetBattleRoom_NoGrid(BattleRoomBase_NoGrid battleRoom)
	{
		m_charUI.m_battleRoomBase_NoGrid = battleRoom;
	}
	public void SetBattleRoom_Grid(BattleRoomBase_Grid battleRoom)
	{
		m_charUI.m_battleRoomBase_Grid = battleRoom;
	}
	
	/// <summary>
	/// This is the only shown way to bring a character out of the dead state. IsDie treats hp &lt;=
	/// 0 as dead, and AddHP ignores dead characters.
	/// </summary>
	public void SetFullEnerge()
	{
		m_hp = m_maxHP;
		m_mp = m_maxMP;

		m_charUI.SetEnerge();
	}
	
	public int GetLevel()
	{
		return m_level;
	}

	public bool IsDie()
	{
		return m_hp <= 0 ? true : false;
	}

	public CharBaseStat GetBaseState()
	{
		return m_baseState;
	}

	public void SetActive(bool active)
	{
		m_charUI.SetActive(active);
	}
	public void DestroyObj()
	{
		m_charUI.DestroyObj();
	}

	// Skill
	public SkillInfo GetSkillSlotInfo(int slotNum)
	{
		if(!m_skillSlot.ContainsKey(slotNum)) return null;
		return m_skillSlot[slotNum];
	}

	/// <summary>
	/// If the slot already holds a SkillInfo, it is reused and re-set. The Contains check stops a
	/// passive from being added to m_listBuff twice when the same slot is set again.
	/// </summary>
	public bool SetSkillSlot(int slotNum, int skillUnique, int level)
	{
		if(skillUnique <= 0) return false;

		BATTLESKILL_BASE skillBaseData = CSingleton<SkillManager>.Instance.GetSkillData(skillUnique);
		if(skillBaseData == null)
		{
			MessageManager.LogError("Player SetSkillSlot Error slotNum {0}, level {1}", skillUnique, level);
			return false;
		}

		if(!m_skillSlot.ContainsKey(slotNum)) m_skillSlot.Add(slotNum, new SkillInfo());
		m_skillSlot[slotNum].SetSkill(skillBaseData, level);
		if(m_skillSlot[slotNum].SkillBaseData.eActiveType == eSKILL_ACTIVE_TYPE.PASSIVE && !m_listBuff.Contains(m_skillSlot[slotNum])) m_listBuff.Add(m_skillSlot[slotNum]);


		m_charUI.SetDlg_SkllInfo(slotNum);
		
		return true;
	}

	public void ActiveSkill(int slotNum)
	{
		SkillInfo info = GetSkillSlotInfo(slotNum);
		if(info == null) return;
		CSingleton<SkillManager>.Instance.ActiveSkill(info, this);
	}
	
	public void RemoveAuraSkill(int skillUnique)
	{
		bool isDetected = false;
		int i = 0;
		// The index advances only when nothing is removed, so adjacent matching entries are all
		// removed. Stats are recalculated only if at least one was found.
		while(i < m_listAuraBuff.Count)
		{
			if(m_listAuraBuff[i].SkillBaseData.SkillUnique == skillUnique)
			{
				m_listAuraBuff.RemoveAt(i);
				isDetected = true;
			}
			else
			{
				++i;
			}
		}
		
		// 디버프당한 캐릭터만 초기화를 시켜준다.
		if(isDetected) CalStat();
	}

	public virtual ATTACK_TYPE_INFO GetAttackTypeInfo()
	{
		return m_kindInfoData.AttackTypeInfoData;
	}

	public virtual void SetDieAnimationEnd()
	{

	}

	public virtual eJOB_TYPE GetJob()
	{
		return eJOB_TYPE.NONE;
	}

	public virtual void CalStat()
	{

	}
	public virtual float GetAttackRange()
	{
		return 0;
	}
	public virtual void SetDie()
	{
	}

	public void AddHP(long value, bool isApplyUI = true)
	{
		if(IsDie()) return;
		m_hp += value;
		if(m_hp > m_maxHP) m_hp = m_maxHP;
		if(m_hp < 0) m_hp = 0;
		if(value != 0 && isApplyUI) m_charUI.HPHeadOverUpdate();
	}

	public void AddMP(long value, bool isApplyUI = true)
	{
		if(IsDie()) return;
		m_mp += value;
		if(m_mp > m_maxMP) m_mp = m_maxMP;
		if(m_mp < 0) m_mp = 0;
		if(value != 0 && isApplyUI) m_charUI.MPHeadOverUpdate();
	}

	/// <summary>
	/// Applies valid buffs to statBase for the given timing: normal buffs first, then endure buffs,
	/// then aura buffs.
	/// </summary>
	public virtual void CalStatSkillOption(CharBaseStat statBase, OPTION_ACT_TIMMING eTimming)
	{
		for(int i = 0; i < m_listBuff.Count; i++)
		{
			SkillInfo buff = m_listBuff[i];
			if(!buff.IsValid()) continue;
			buff.ActiveBuff(this, statBase, this, eTimming);
		}
		
		for(int i = 0; i < m_listEndureBuff.Count; i++)
		{
			SkillInfo buff = m_listEndureBuff[i];
			if(!buff.IsValid()) continue;
			buff.ActiveBuff(this, statBase, this, eTimming);
		}
		
		for(int i = 0; i < m_listAuraBuff.Count; i++)
		{
			SkillInfo buff = m_listAuraBuff[i];
			if(!buff.IsValid()) continue;
			buff.ActiveBuff(this, statBase, this, eTimming);
		}
	}

	/// <summary>
	/// With a null SolGrade the character keeps the level but has zero stats, and CalBaseStat is
	/// not run.
	/// </summary>
	public void SetBaseStat(CHARKIND_SOLGRADE_STAT_INFO SolGrade, int level)
	{
		InitStat();
		m_level = level;

		// BaseState 셋팅
		if(SolGrade == null) return;
		m_grade = SolGrade.SolGrade;
		// Level 1 gets the base values only. At level 5 with STR 10 and INC_STR 2, STR is 10 + 2*4
		// = 18.
		int adjustLevel = level - 1;
		m_STR = SolGrade.STR + SolGrade.INC_STR * adjustLevel;
		m_DEX = SolGrade.DEX + SolGrade.INC_DEX * adjustLevel;
		m_VIT = SolGrade.VIT + SolGrade.INC_VIT * adjustLevel;
		m_INT = SolGrade.INT + SolGrade.INC_INT * adjustLevel;
		
		CalBaseStat();
	}

	public void CalBaseStat() 
	{
		m_criticalRate = CSingleton<BattleManager>.Instance.BASE_CRITICAL_RATE;
		m_criticalDamage = CSingleton<BattleManager>.Instance.BASE_CRITICAL_DAMAGE;
		// DEX adds to the BASE_CRITICAL_RATE just set. Integer division floors first: DEX 45
		// adds 2 * 100 = 200.
		m_criticalRate += m_DEX / 20 * 100;

		// Rates are in ten-thousandths, with integer division. For example, VIT 50 with a rate of
		// 2000 gives 50*2000/10000 = 10 defence.
		m_maxHP = m_VIT * CSingleton<BattleManager>.Instance.MAX_HP_RATE;
		m_maxMP = m_INT * CSingleton<BattleManager>.Instance.MAX_MP_RATE;
		m_defence = m_VIT * CSingleton<BattleManager>.Instance.PHYSICAL_DEFENSE_RATE / 10000;
		m_magicDefence = m_INT * CSingleton<BattleManager>.Instance.MAGIC_DEFENSE_RATE / 10000;
		
		ATTACK_TYPE_INFO AttackTypeInfo = GetAttackTypeInfo();
		
		
		// Both magic types scale from INT, melee physics from STR and ranged physics from DEX. Any
		// other type leaves m_damage as it was before the level and base bonuses are added.
		if(AttackTypeInfo.eAttackType == eATTACK_TYPE.MELEE_MAGIC)
		{
			m_damage = m_INT * CSingleton<BattleManager>.Instance.INT_STAT_DAMAGE_RATE / 10000;
		}
		else if(AttackTypeInfo.eAttackType == eATTACK_TYPE.MELEE_PHYSICS)
		{
			m_damage = m_STR * CSingleton<BattleManager>.Instance.STR_STAT_DAMAGE_RATE / 10000;
		}
		else if(AttackTypeInfo.eAttackType == eATTACK_TYPE.RANGE_MAGIC)
		{
			m_damage = m_INT * CSingleton<BattleManager>.Instance.INT_STAT_DAMAGE_RATE / 10000;
		}
		else if(AttackTypeInfo.eAttackType == eATTACK_TYPE.RANGE_PHYSICS)
		{
			m_damage = m_DEX * CSingleton<BattleManager>.Instance.DEX_STAT_DAMAGE_RATE / 10000;
		}

		m_damage += m_level * CSingleton<BattleManager>.Instance.LEVEL_DAMAGE_RATE / 10000;
		m_damage += CSingleton<BattleManager>.Instance.BASE_DAMAGE_VALUE;
	}

	/// <summary>
	/// Adds onto the current stat values. It must run after the base stats are recomputed, or
	/// equipment bonuses stack on each call.
	/// </summary>
	public void CalEquip(Item[] equipItem, FrameTimer attackTimer)
	{
		// Equipment Calculator
		if(attackTimer != null) attackTimer.SetDelayTime(CSingleton<BattleManager>.Instance.BASE_ATTACKSPEED);
		
		for(int i = 0; i < equipItem.Length; i++)
		{
			Item item = equipItem[i];
			if(item == null) continue;

			// The penalty depends on the gap between character level and item level. HP, defence
			// and damage are scaled by (1 - penalty): a 0.2 penalty turns +100 HP into +80.
			// Critical damage is added without the penalty.
			float panaltyRate = CSingleton<ItemManager>.Instance.GetEquipPanaltyRate(GetLevel() - item.GetItemLevel());

			if(item.m_addHP != 0) m_maxHP += (long)((double)item.m_addHP * (1 - panaltyRate));
			if(item.m_defence != 0) m_defence += (long)((double)item.m_defence * (1 - panaltyRate));
			if(item.m_magicDefence != 0) m_magicDefence += (long)((double)item.m_magicDefence * (1 - panaltyRate));
			if(item.GetItemData().CriticalDamage != 0) m_criticalDamage += item.GetItemData().CriticalDamage;
			if(item.m_damage != 0)
			{
				long damage = (long)((double)item.m_damage * (1 - panaltyRate));
				
				// The array index is compared with eITEM_WTYPE. A left weapon adds damage only.
				// Any other damage item also sets speed and attack delay, and a later slot
				// overwrites an earlier one.
				if(i == (int)eITEM_WTYPE.LEFTWEAPON)
				{
					m_damage += damage;
				}
				else
				{
					m_damage += damage;
					m_speed = item.GetItemData().AttackSpeed;
					if(attackTimer != null) attackTimer.SetDelayTime(item.GetItemData().AttackDelay);
				}
			}

		}
	}

	public long GetCritical(long damage)
	{
		// m_criticalDamage is in ten-thousandths: 5000 turns 1000 damage into 1500.
		damage += damage * m_criticalDamage / 10000;
		return damage;
	}

	public void SetAttack(CharBase other, DAMAGE_DETAIL damageDetail = null, bool isShowDamage = true)
	{
		SetAttack(other, m_damage, damageDetail, isShowDamage);
	}
	public void SetAttack(CharBase other, long inputDamage, DAMAGE_DETAIL damageDetail, bool isShowDamage = true)
	{
		// damageDetail is reset before the null check, so it is cleared even when there is no
		// target. bIsCritical below stays true once it is set.
		if(damageDetail != null) damageDetail.Init();

		if(other == null) return;


		bool isCritical = NumTool.IsRandomSuccess(m_criticalRate);
		long damage = inputDamage;
		if(isCritical) damage = GetCritical(damage);
		
		long finalDamage = other.SetDamaged(this, damage, isCritical, isShowDamage);
		if(finalDamage <= 0) return;
		
		if(damageDetail != null)
		{
			damageDetail.Damage += finalDamage;
			damageDetail.bIsCritical = damageDetail.bIsCritical ? true : isCritical;
		}
		
		
		// 회복
		long suckResult = m_suckingHP;
		// Lifesteal is a flat amount plus a ten-thousandths share of the damage dealt. Dealing 400
		// with m_suckingHP_p 500 adds 20.
		if(m_suckingHP_p > 0) suckResult += finalDamage * m_suckingHP_p / 10000;
		if(suckResult > 0)
		{
			AddHP(suckResult);
			m_charUI.ShowHealText(suckResult);
		}
		
		// 스킬 - StunEffect, Knockback
		// sturn
		if(NumTool.IsRandomSuccess(m_sturnRate)) other.m_charUI.SetAction(eACTION_STATE.STURN, m_fSturnTime);
		if(NumTool.IsRandomSuccess(m_nockBackRate)) other.m_charUI.SetNockBack();
		
		
		// 공격시 자동 발동 버프만 활성화한다.
		for(int i = 0; i < m_listBuff.Count; i++) m_listBuff[i].ActiveAttackAfter(this, other, finalDamage);
		// Only normal and aura buffs get the after-attack hook; endure buffs do not.
		for(int i = 0; i < m_listAuraBuff.Count; i++) m_listAuraBuff[i].ActiveAttackAfter(this, other, finalDamage);
	}
	
	public long SetDamaged(CharBaseStat other, long damageNum, bool isCritical, bool isShowDamage = true)
	{
		// 계산식
		long results = (long)(damageNum * (damageNum / (double)(damageNum + m_defence)));
		
		if(results <= 0) results = 1;
		
		// 사망체크
		if(!IsDie())
		{
			// Death is checked before HP is subtracted, because AddHP does nothing once hp reaches
			// 0. SetDie is called while hp is still positive, and then AddHP brings hp to 0.
			if(m_hp <= results)
				SetDie();
			else
				m_charUI.SetAction(eACTION_STATE.HIT, 0);
		}
		
		AddHP(-results, isShowDamage);

		if(results > 0 && isShowDamage) m_charUI.ShowDamage(other, results, isCritical);

		return results;
	}

	public virtual void Update()
	{
		SkillUpdate();

		m_charUI.Update();
	}

	private void SkillUpdate()
	{
		// 버프 유지시간 리프레쉬 체크 - 버프 유지시간 끝나면 없애준다.
		bool isChanged = false;
		// isChanged forces CalStat. isAuraChange only asks for a buff icon refresh, and that
		// refresh is skipped when CalStat runs.
		bool isAuraChange = false;
		for(int i = 0; i < m_listBuff.Count; i++)
		{
			SkillInfo skillInfo = m_listBuff[i];
			if(!skillInfo.IsEnd()) continue;
			m_listBuff.RemoveAt(i);
			isChanged = true;
			isAuraChange = true;
		}
		for(int i = 0; i < m_listEndureBuff.Count; i++)
		{
			SkillInfo skillInfo = m_listEndureBuff[i];
			if(!skillInfo.IsEnd()) continue;
			m_listEndureBuff.RemoveAt(i);
			isAuraChange = true;
		}
		
		// Endure effects tick each time m_endureSkillTimer fires, not every Update.
		if(m_endureSkillTimer.IsEnd_SetNext())
		{
			for(int i = 0; i < m_listEndureBuff.Count; i++) m_listEndureBuff[i].Endure(this);
		}

		bool changePlayData = false;
		int j = 0;
		// Each time an aura's timer fires, the aura charges NeedMP. If the character cannot pay,
		// the aura is removed and its UI deactivated. j advances only when nothing is removed.
		while(j < m_listAuraBuff.Count)
		{
			if(!m_listAuraBuff[j].m_durationTimer.IsEnd_SetNext())
			{
				++j;
				continue;
			}

			if(m_mp < m_listAuraBuff[j].SkillDetailData.NeedMP)
			{
				SkillInfo temp = m_listAuraBuff[j];
				m_listAuraBuff.RemoveAt(j);
				isChanged = true;
				isAuraChange = true;
				m_charUI.DeAciveAuraSkillUI(temp);
				continue;
			}
				
			AddMP(-m_listAuraBuff[j].SkillDetailData.NeedMP);
			changePlayData = true;
			++j;
		}

		if(isChanged) CalStat();
		if(isAuraChange && !isChanged ) m_charUI.RefleshBuffIcon();
		if(changePlayData) m_charUI.ReflashPlayDataUI();
	}

	/// <summary>
	/// Used to sort m_listBuff. Buffs without a duration timer go after timed ones, and timed buffs
	/// are ordered by end time, earliest first.
	/// </summary>
	public int SkillCompare(SkillInfo infoA, SkillInfo infoB)
	{
		if(infoA.m_durationTimer == null && infoB.m_durationTimer == null) return 0;
		if(infoA.m_durationTimer == null && infoB.m_durationTimer != null) return 1;
		if(infoA.m_durationTimer != null && infoB.m_durationTimer == null) return -1;
		
		if(infoA.m_durationTimer.GetEndTime() > infoB.m_durationTimer.GetEndTime()) return 1;
		if(infoA.m_durationTimer.GetEndTime() < infoB.m_durationTimer.GetEndTime()) return -1;
		
		return 0;
	}

	public void AddBuff(SkillInfo info)
	{
		// An aura's duration timer is turned into a 1 MP-charging interval for SkillUpdate, and
		// stats are recalculated at once. Endure and normal buffs are added without a CalStat
		// call.
		if(info.SkillBaseData.eActiveType == eSKILL_ACTIVE_TYPE.AURA)
		{
			info.m_durationTimer.SetDelayTime(1f);
			m_listAuraBuff.Add(info);
			CalStat();
			return;
		}

		bool isEndure = info.IsExistActTimming(OPTION_ACT_TIMMING.ENDURE);
		if(isEndure)
		{
			m_listEndureBuff.Add(info);
			m_charUI.RefleshBuffIcon();
		}
		else
		{
			m_listBuff.Add(info);
			m_listBuff.Sort(SkillCompare);
		}
	}
}
