/*
 * Models the player's soldier on top of CharBase: it loads kind, grade-stat and level-exp rows
 * from CharManager, keeps the equipment slot array, and rebuilds derived stats whenever level,
 * grade or equipment change. Setup goes through SetData, the copy path or the XML constructor,
 * which reach SetData or SetPlayerSoldier to recalculate stats, refill energy and refresh the UI.
 * Equipping moves items between InventoryManager and the slot array, and that array also feeds
 * stat options, attack info and XML saving. Update adds periodic HP and MP recovery while alive.
 */
using UnityEngine;

public class PlayerSoldier : CharBase
{
    /// <summary>
    /// Cumulative experience, compared against the current level row's Exp; level-ups do not
    /// subtract from it.
    /// </summary>
    public long m_exp;

    public CHARKIND_SOLGRADE_STAT_INFO m_statInfoData;
    public LEVEL_EXP m_levelExpData;
    /// <summary>
    /// Stat snapshot without equipment: CalStat fills it from the base stats and then applies
    /// base-timing options to it.
    /// </summary>
    public CharBaseStat m_noEquipState = new CharBaseStat();
    /// <summary>
    /// Indexed by (int)eEQUIP_TYPE; a slot may be null or hold an invalid item, and most readers
    /// here skip both cases.
    /// </summary>
    public Item[] m_equipItem = new Item[9];
    /// <summary>
    /// Interval timer for HP and MP recovery, restarted with a delay of 5 on every CalStat.
    /// </summary>
    public FrameTimer m_recoveryTime = new FrameTimer();
    public PlayerSoldier(string charCode, byte grade, int level)
    {
        SetData(charCode, grade, level);
    }

    public PlayerSoldier(PlayerSoldier other)
    {
        SetPlayerSoldier(other);
    }


    public PlayerSoldier(System.Xml.XmlNode element) 
    {

        // Grade and level are read straight into the fields so SetData below can be called with
        // them.
        string charCode = XMLRead.GetAttribute(element, "charcode");
        XMLRead.GetAttribute(element, "grade", out m_grade);
        XMLRead.GetAttribute(element, "level", out m_level);
        System.Xml.XmlNodeList itemList = element.SelectNodes("Item");

        // Each Item child goes into the slot derived from its stored position type; a later item
        // for the same slot replaces an earlier one.
        foreach (System.Xml.XmlNode itemElement in itemList)
        {
            Item tempItem = new Item(itemElement);
            eEQUIP_TYPE eEquipType = ItemDefine.GetEquipType(tempItem.m_ePosType);
            m_equipItem[(int)eEquipType] = tempItem;
        }

        SetData(charCode, m_grade, m_level);
        // charid, exp, hp and mp are read after SetData, so the stored values replace whatever
        // SetData's recalculation and energy refill left in them.
        XMLRead.GetAttribute(element, "charid", out m_charID);
        XMLRead.GetAttribute(element, "exp", out m_exp);
        XMLRead.GetAttribute(element, "hp", out m_hp);
        XMLRead.GetAttribute(element, "mp", out m_mp);
    }

    public void WriteXml(XMLWrite loader, System.Xml.XmlElement ItemListElement)
    {
        // Writes one Soldier element with the attribute names the XML constructor reads, then one
        // child per equipped item; null or invalid slots are not written.
        System.Xml.XmlElement elementSoldierInfo = loader.CreateElement(ItemListElement, "Soldier");
        elementSoldierInfo.SetAttribute("charid", m_charID.ToString());
        elementSoldierInfo.SetAttribute("charcode", m_statInfoData.CharCode);
        elementSoldierInfo.SetAttribute("grade", m_grade.ToString());
        elementSoldierInfo.SetAttribute("level", m_level.ToString());
        elementSoldierInfo.SetAttribute("exp", m_exp.ToString());
        elementSoldierInfo.SetAttribute("hp", m_hp.ToString());
        elementSoldierInfo.SetAttribute("mp", m_mp.ToString());

        for (int i = 0; i < m_equipItem.Length; ++i)
        {
            if (null == m_equipItem[i] || !m_equipItem[i].IsValid())
                continue;

            m_equipItem[i].WriteXML(loader, elementSoldierInfo);
        }
    }

    public void SetPlayerSoldier(PlayerSoldier other)
    {
        // Table rows are shared with the other soldier, while equipped items are duplicated
        // through Item's copy constructor.
        SetCharBase(other);

        m_statInfoData = other.m_statInfoData;
        m_levelExpData = other.m_levelExpData;
        m_noEquipState = other.m_noEquipState;
        m_exp = other.m_exp;

        for (int i = 0; i < other.m_equipItem.Length; ++i)
        {
            // A null source slot is skipped, so this soldier's existing entry in that slot stays
            // as it was.
            if (null == other.m_equipItem[i])
                continue;

            m_equipItem[i] = new Item(other.m_equipItem[i]);
        }

        // Stats are rebuilt from the copied rows and items before energy is refilled and the UI
        // refreshed.
        CalStat();

        SetFullEnerge();

        m_charUI.ReflashPlayDataUI();
    }

    public long GetHP()
    {
        return m_hp;
    }

    public long GetMaxHP()
    {
        return m_maxHP;
    }

    public long GetMP()
    {
        return m_mp;
    }

    public long GetMaxMP()
    {
        return m_maxMP;
    }

    public string GetCharCode()
    {
        return m_statInfoData.CharCode;
    }

    public long GetMaxExp()
    {
        // Returns the Exp of the next level's row, falls back to the current level's row when
        // there is no next one, and returns 0 if neither exists.
        LEVEL_EXP levelExp = CSingleton<CharManager>.Instance.GetLevelExp(m_levelExpData.Level + 1);
        if (null == levelExp)
            levelExp = CSingleton<CharManager>.Instance.GetLevelExp(m_levelExpData.Level);

        if (null == levelExp)
            return 0;

        return levelExp.Exp;
    }

    public long GetPreLevelMaxExp()
    {
        // Returns the current level row's Exp, or 0 if that level has no row.
        LEVEL_EXP levelExp = CSingleton<CharManager>.Instance.GetLevelExp(m_levelExpData.Level);
        if (null == levelExp)
            return 0;

        return levelExp.Exp;
    }



    public virtual ATTACK_TYPE_INFO GetAttackTypeInfo()
    {
        // Slot 1's item supplies the attack type when it is valid and defines one; otherwise the
        // character kind's default is used.
        if (null == m_equipItem[1] || !m_equipItem[1].IsValid())
            return m_kindInfoData.AttackTypeInfoData;

        ATTACK_TYPE_INFO tempTypeInfo = m_equipItem[1].GetItemData().AttackTypeInfo;

        if (null == tempTypeInfo)
            return m_kindInfoData.AttackTypeInfoData;

        return tempTypeInfo;

    }

    public override float GetAttackRange()
    {
        // Range comes only from the item in slot 3; with no valid item there the range is 0.
        Item EquipWeapon = m_equipItem[3];
        if (null == EquipWeapon || !EquipWeapon.IsValid())
            return 0;

        return EquipWeapon.GetItemData().AttackRange;
    }

    public override void CalStatSkillOption(CharBaseStat statBase, OPTION_ACT_TIMMING eTimming)
    {
        // Base class options are applied first, then every option of each valid equipped item
        // whose action timing matches eTimming, buffing this soldier's statBase.
        base.CalStatSkillOption(statBase, eTimming);

        for (int i = 0; i < m_equipItem.Length; ++i)
        {
            if (null == m_equipItem[i] || !m_equipItem[i].IsValid() || null == m_equipItem[i].m_listOption)
                continue;

            for (int j = 0; j < m_equipItem[i].m_listOption.Count; ++j)
            {

                if (m_equipItem[i].m_listOption[j].GetActionTimming() != eTimming)
                    continue;

                m_equipItem[i].m_listOption[j].BuffOption(null, this, statBase, this);
            }
        }

    }

    public override void CalStat()
    {
        m_recoveryTime.SetDelayTime(5, 0);

        // Order matters: base stats and base-timing options are captured in m_noEquipState before
        // equipment is added, and buff-timing options are applied to m_baseState only after
        // CalEquip, so buffs work on the equipped totals.
        SetBaseStat(m_statInfoData, m_levelExpData.Level);
        m_noEquipState.SetStat(this);

        //기초능력치에 영향 미침.
        CalStatSkillOption(m_noEquipState, OPTION_ACT_TIMMING.CAL_BASE_STAT);

        CalEquip(m_equipItem, m_attackTimer);

        m_baseState.SetStat(this);

        //버프능력치 ( 버프능력치는 버프로 올리는 스텟임)

        CalStatSkillOption(m_baseState, OPTION_ACT_TIMMING.BUFF);

        // Buff icons and stat display are refreshed from the finished values.
        m_charUI.RefleshBuffIcon();

        m_charUI.SetStatUI();

    }

    /// <summary>
    /// isCreateObj가 true일 경우 Character Object를 생성한다.
    /// </summary>
    public void SetData(string charCode, byte grade, int level, bool isCreateObj = false)
    {
        Init();

        // Level is set without stat calculation because the stat row is not loaded yet; CalStat
        // runs once near the end.
        SetLevel(level, false);

        m_grade = grade;

        // charCode must have a kind row, since RunSpeed is read from it directly below.
        m_kindInfoData = CSingleton<CharManager>.Instance.GetCharKind_Info(charCode);
        m_statInfoData = CSingleton<CharManager>.Instance.GetSolGradeStatInfoData(charCode, grade);
        m_levelExpData = CSingleton<CharManager>.Instance.GetLevelExp(level);

        RunSpeed = m_kindInfoData.RunSpeed;

        m_charUI.m_bIsMainCharater = true;

        if (isCreateObj)
            m_charUI.CreatePlayerCharObj();

        // Archer and warrior jobs get their four unique skills from BattleManager in slots 0 to 3
        // at skill level 1; other jobs get no slots assigned here.
        if (GetJob() == eJOB_TYPE.ARCHER)
        {
            SetSkillSlot(0, CSingleton<BattleManager>.Instance.ARCHER_SKILL_UNIQUE1, 1);
            SetSkillSlot(1, CSingleton<BattleManager>.Instance.ARCHER_SKILL_UNIQUE2, 1);
            SetSkillSlot(2, CSingleton<BattleManager>.Instance.ARCHER_SKILL_UNIQUE3, 1);
            SetSkillSlot(3, CSingleton<BattleManager>.Instance.ARCHER_SKILL_UNIQUE4, 1);
        }
        else if (GetJob() == eJOB_TYPE.WARRIOR)
        {
            SetSkillSlot(0, CSingleton<BattleManager>.Instance.WARRIOR_SKILL_UNIQUE1, 1);
            SetSkillSlot(1, CSingleton<BattleManager>.Instance.WARRIOR_SKILL_UNIQUE2, 1);
            SetSkillSlot(2, CSingleton<BattleManager>.Instance.WARRIOR_SKILL_UNIQUE3, 1);
            SetSkillSlot(3, CSingleton<BattleManager>.Instance.WARRIOR_SKILL_UNIQUE4, 1);
        }

        CalStat();

        SetFullEnerge();

        m_charUI.ReflashPlayDataUI();
    }


    public void SetGradeUp()
    {
        // Looks up the row for grade+1; if none exists the soldier is left unchanged. The new
        // grade is taken from the row's SolGrade, then stats, energy and UI are refreshed.
        CHARKIND_SOLGRADE_STAT_INFO statInfoData = CSingleton<CharManager>.Instance.GetSolGradeStatInfoData(m_kindInfoData.CharCode, (byte)(m_grade + 1));
        if (null == statInfoData)
            return;

        m_statInfoData = statInfoData;
        m_grade = m_statInfoData.SolGrade;

        CalStat();

        SetFullEnerge();

        m_charUI.ReflashPlayDataUI();

    }

    public void AddExp(int inputExp)
    {
        // Example: current level row Exp 100 and m_exp 90; AddExp(20) gives 110, which reaches 100
        // and calls SetLevelUp. One call raises at most one level, even if the gain would cover
        // several.
        m_exp += inputExp;

        if (m_levelExpData.Exp <= m_exp)
            SetLevelUp();
        else
            m_charUI.ReflashPlayDataUI();
    }


    public void SetLevelUp()
    {

        SetLevel(m_level + 1);
    }

    public void SetLevel(int level, bool isCalStat = true)
    {
        LEVEL_EXP levelData = CSingleton<CharManager>.Instance.GetLevelExp(level);

        // With no row for the requested level, the level stays and m_exp is capped at the current
        // row's Exp, so experience stops growing past that value at the top level.
        if (null == levelData)
        {
            if (m_exp > m_levelExpData.Exp)
                m_exp = m_levelExpData.Exp;

            return;
        }

        m_levelExpData = levelData;
        m_level = levelData.Level;

        // With isCalStat false only the level fields change; SetData relies on this before its
        // stat row is loaded.
        if (!isCalStat)
            return;

        CalStat();

        SetFullEnerge();
        m_charUI.SetLevelUI();

        m_charUI.ReflashPlayDataUI();
    }


    public override void SetDie()
    {
        // Subtracting the current HP through AddHP brings it to zero before the UI shows death.
        AddHP(-m_hp, true);
        m_charUI.SetPlayerDie();
    }

    public override void Update()
    {
        if (!IsDie())
        {
            //MP, HP 회복 체크
            if (m_recoveryTime.IsEnd_SetNext())
            {
                // Each time the timer elapses, HP and MP below their maximum gain a percentage of
                // the maximum. Example: max HP 500 and HP_RECOVERY_VALUE 4 add 500*4/100 = 20.
                if (m_hp != m_maxHP)
                {
                    AddHP((m_maxHP * CSingleton<BattleManager>.Instance.HP_RECOVERY_VALUE) / 100, true);
                }

                if (m_mp != m_maxMP)
                {
                    AddMP((m_maxMP * CSingleton<BattleManager>.Instance.MP_RECOVERY_VALUE) / 100, true);
                }
            }
        }

        base.Update();

    }

    /// <summary>
    /// 장비 착용 되어 있는지 체크
    /// </summary>
    public bool isExistEquip()
    {
        // Returns true as soon as one slot holds a valid item.
        for (int i = 0; i < m_equipItem.Length; ++i)
        {
            if (null == m_equipItem[i] || !m_equipItem[i].IsValid())
                continue;

            return true;
        }

        return false;
    }


    public eCAN_EQUIP_LOG IsCanEquip(Item item, eEQUIP_TYPE eEquipType)
    {
        // Checks run in order and the first failure decides the result: invalid item, slot not
        // among the item's two allowed equip types, a filled limit slot, then another equipped
        // item that limits this slot.
        if (null == item || !item.IsValid())
            return eCAN_EQUIP_LOG.FAIL;

        if (item.GetItemTypeInfoData().eEquipType1 != eEquipType && item.GetItemTypeInfoData().eEquipType2 != eEquipType)
            return eCAN_EQUIP_LOG.FAIL;

        //착용에 제한 자리가 있는지 체크(ex: 반지2는 반지1이 착용되어있지 않는 경우 착용 불가로 검사함)
        if (eEQUIP_TYPE.NONE != item.GetItemTypeInfoData().eLimitEquipType)
        {
            int limitEquipIndex = (int)item.GetItemTypeInfoData().eLimitEquipType;
            if (null != m_equipItem[limitEquipIndex] && m_equipItem[limitEquipIndex].IsValid())
                return eCAN_EQUIP_LOG.FAIL_LIMIT_EXIST_EQUIP;
        }

        //현재 착용하고 있는 장비에서 제한 자리 제한 체크(ex: 반지1을 착용한 경우 반지2에 대한 장착 불가능하므로 검사)
        for (int j = 0; j < m_equipItem.Length; ++j)
        {
            // The target slot itself is skipped, since its current item is about to be taken off.
            if (null == m_equipItem[j] || !m_equipItem[j].IsValid() || j == (int)eEquipType)
                continue;

            //착용하려는 EquipType이 다른 장비의 LimitType일 경우 착용 불가능
            if (m_equipItem[j].GetItemTypeInfoData().eLimitEquipType == eEquipType)
                return eCAN_EQUIP_LOG.FAIL_EXIST_EQUIP_LIMIT;
        }


        return eCAN_EQUIP_LOG.OK;
    }

    public bool SetEquip(Item item, eEQUIP_TYPE eEquipType, bool bIsInven = true)
    {
        // Order: validate, take the item out of the inventory, move the slot's current item into
        // the inventory, then place the new item. If the slot cannot be emptied, the new item is
        // added back to the inventory.
        if (eCAN_EQUIP_LOG.OK != IsCanEquip(item, eEquipType))
            return false;

        //인벤토리에서 삭제를 먼저 설정
        if (bIsInven && !CSingleton<InventoryManager>.Instance.RemoveInven(item))
            return false;

        if (!SetTackOffEquip(eEquipType))
        {
            CSingleton<InventoryManager>.Instance.AddInven(item);
            return false;
        }

        m_equipItem[(int)eEquipType] = item;

        // The position type is updated to match the slot; the XML constructor uses it to put the
        // item back into this slot on load.
        item.m_ePosType = ItemDefine.GetItemPosType(eEquipType);

        CalStat();

        // The character object's attack rect is refreshed after the new stats are in place.
        m_charUI.SetCharObjAttackRact();

        return true;
    }



    /// <summary>
    /// 장비 탈착
    /// </summary>
    public bool SetTackOffEquip(eEQUIP_TYPE eEquipType)
    {
        Item EquipItem = m_equipItem[(int)eEquipType];

        // A valid item goes back to the inventory; if the inventory refuses it, the slot is left
        // as it was and false is returned. Otherwise the slot is cleared, even when it held null
        // or an invalid item, and stats are recalculated.
        if (null != EquipItem && EquipItem.IsValid())
        {
            if (!CSingleton<InventoryManager>.Instance.AddInven(EquipItem))
                return false;
        }

        m_equipItem[(int)eEquipType] = null;

        CalStat();

        return true;
    }

    public Item GetEquip(eITEM_POSTYPE posType)
    {
        // Maps the position type to an equip slot and delegates to the overload below.
        return GetEquip(ItemDefine.GetEquipType(posType));
    }

    public Item GetEquip(eEQUIP_TYPE eEquipType)
    {
        // Returns null for NONE, for an empty slot or for an invalid item.
        if (eEquipType == eEQUIP_TYPE.NONE)
            return null;

        Item EquipItem = m_equipItem[(int)eEquipType];

        if (null != EquipItem && EquipItem.IsValid())
            return EquipItem;
        else
            return null;
    }

    public Item RemoveEquip(eITEM_POSTYPE itemPosType)
    {
        // Clears the slot and returns what it held, valid or not, without adding it to the
        // inventory or recalculating stats.
        eEQUIP_TYPE eEquipType = ItemDefine.GetEquipType(itemPosType);
        if (eEquipType == eEQUIP_TYPE.NONE)
            return null;

        Item EquipItem = m_equipItem[(int)eEquipType];
        m_equipItem[(int)eEquipType] = null;

        return EquipItem;
    }
}
