/*
 * Evolution dialog that raises a soldier one grade by spending an item and spare soldiers.
 * SetSoldier must be called first: it shows the soldier before and after a grade up and fills the
 * material slots in order, the item first and then one slot per listed character code.
 * OnClickEvolution runs IsCanEvolutioin and shows an error if it fails. Otherwise it takes the
 * items and removes the lowest-level matching soldiers, then raises the grade and saves through
 * CharManager.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoldierEvolutionDlg : DlgBase {

    public ItemSlotScript m_beforeSoldierIcon;
    public ItemSlotScript m_afterSoldierIcon;

    PlayerSoldier m_soldier;

    // 재료 슬롯
    int m_materialListIndex = 0;
    /// <summary>
    /// Slots and count labels pair by index, and m_materialListIndex is the next free slot. It is
    /// reset only in Awake, so SetSoldier fills the slots once per dialog instance.
    /// </summary>
    public List<ItemSlotScript> m_material = new List<ItemSlotScript>();
    public List<UILabel> m_materialCount = new List<UILabel>();

    void Awake()
    {
        InitDlgBase(eDLG_TYPE.SOLDIER_EVOLUTION_DLG, DLG_POSITION.MIDDLE);
        m_materialListIndex = 0;
    }

    public void SetSoldier(PlayerSoldier soldier)
    {
        m_soldier = soldier;
        m_beforeSoldierIcon.SetChar(soldier);
        // The preview icon uses a new PlayerSoldier built from this one and graded up.
        PlayerSoldier afterSolder = new PlayerSoldier(soldier);
        afterSolder.SetGradeUp();
        m_afterSoldierIcon.SetChar(afterSolder);

        AddMatarual(soldier.m_statInfoData.EvolutionItemUnique, soldier.m_statInfoData.EvolutionItemCount);	// 상급진화에 필요한 아이템

        // Spare soldiers must be one grade lower but not below 1: grade 3 needs grade 2, and grade
        // 1 needs grade 1.
        byte materialGrade = soldier.m_grade;
        if (materialGrade > 1)	// 소중대(1) 진화에 필요없음
        {
            materialGrade--;
        }

        for (int i = 0; i < soldier.m_statInfoData.EvolutionCharCode.Length; ++i)
        {
            // The grade is passed as the soldier grade to show, not as a count; each code needs
            // one soldier.
            AddMatarual(soldier.m_statInfoData.EvolutionCharCode[i], materialGrade);
        }
    }

    public void AddMatarual(int itemUnique , int needItemNum )
    {
        // A zero or negative id or count leaves the slot unused.
        if( itemUnique <= 0 || needItemNum <= 0)
        {
            return;
        }

        // Materials beyond the available slots are not shown.
        if( m_material.Count <= m_materialListIndex )
        {
            return ;
        }

        m_material[m_materialListIndex].SetItem(itemUnique);
        Item itemData = CSingleton<InventoryManager>.Instance.GetInvenItemByUnique(itemUnique);
        // 재료 보유수/ 필요수
        if (m_materialCount.Count > m_materialListIndex)
        {
            // A missing inventory item counts as 0 held, e.g. "0 / 5".
            m_materialCount[m_materialListIndex].text = string.Format("{0} / {1}", itemData == null ? 0 : itemData.m_itemCount, needItemNum);
        }
        ++m_materialListIndex;
    }
    public void AddMatarual(string charCode, byte solGrade)
    {
        if (charCode == null || charCode == string.Empty)
        {
            return;
        }

        if (m_material.Count <= m_materialListIndex)
        {
            return;
        }

        m_material[m_materialListIndex].SetChar(charCode, solGrade);
        if (m_materialCount.Count > m_materialListIndex)
        {
            // 재료 보유수/ 필요수
            m_materialCount[m_materialListIndex].text = string.Format("{0} / 1", GetSoldierCount(charCode, solGrade));
        }
        ++m_materialListIndex;
    }
    /// <summary>
    /// Counts only unequipped PlayerSoldier entries with the exact code and grade; this is the held
    /// figure shown in a slot label.
    /// </summary>
    public int GetSoldierCount(string charCode, byte solGrade)
    {
        int haveCount = 0;

        Dictionary<long, CharBase> listSolder = CSingleton<CharManager>.Instance.GetSoldierList();
        foreach (KeyValuePair<long, CharBase> pair in listSolder)
        {
            CharBase val = pair.Value;

            if (val.m_kindInfoData.CharCode != charCode ||
                val.m_grade != solGrade)
            {
                continue;
            }

            PlayerSoldier data = val as PlayerSoldier;
            if (data == null || data.isExistEquip())
                continue;

            ++haveCount;
        }

        return haveCount;
    }

    /// <summary>
    /// Grade used by the check and the spend: one lower, kept at 1 or above, as SetSoldier shows.
    /// </summary>
    byte GetMaterialSolGrade()
    {
        byte grade = m_soldier.m_grade;
        if (grade > 1)
        {
            --grade;
        }

        return grade;
    }

    public eEVOLUTION_CHECK IsCanEvolutioin()
    {
        // No stat entry for the grade above means the soldier cannot evolve further.
        CHARKIND_SOLGRADE_STAT_INFO statInfo = CSingleton<CharManager>.Instance.GetSolGradeStatInfoData(m_soldier.m_kindInfoData.CharCode, (byte)(m_soldier.m_grade + 1));
        if (statInfo == null)
        {
            return eEVOLUTION_CHECK.ALREADY_MAX;
        }

        Item invenItem = CSingleton<InventoryManager>.Instance.GetInvenItemByUnique(m_soldier.m_statInfoData.EvolutionItemUnique);
        if (invenItem == null ||
            invenItem.m_itemCount < m_soldier.m_statInfoData.EvolutionItemCount)
        {// 재료 부족
            return eEVOLUTION_CHECK.NOT_ENOUGH_MATERIAL;
        }

        byte materialGrade = GetMaterialSolGrade();
        List<long> listUsedCharID = new List<long>();

        // Each listed kind needs its own unequipped spare of the material grade; empty codes are
        // skipped.
        for (int i = 0; i < m_soldier.m_statInfoData.EvolutionCharCode.Length; ++i)
        {
            string charCode = m_soldier.m_statInfoData.EvolutionCharCode[i];
            if (charCode == null || charCode == string.Empty)
            {
                continue;
            }

            bool isFind = false;
            Dictionary<long, CharBase> listSolder = CSingleton<CharManager>.Instance.GetSoldierList();
            foreach (KeyValuePair<long, CharBase> pair in listSolder)
            {
                CharBase val = pair.Value;

                // listUsedCharID keeps one soldier from covering two entries: codes A and A need
                // two distinct A soldiers.
                if (val.m_kindInfoData.CharCode != charCode ||
                    val.m_grade != materialGrade ||
                    listUsedCharID.Contains(pair.Key))
                {
                    continue;
                }

                PlayerSoldier data = val as PlayerSoldier;
                if (data == null || data.isExistEquip())
                    continue;
                listUsedCharID.Add(pair.Key);
                isFind = true;
                break;
            }

            if (isFind == false)
            {
                return eEVOLUTION_CHECK.NOT_ENOUGH_MATERIAL;
            }
        }

        return eEVOLUTION_CHECK.OK;
    }

    public void OnClickEvolution()
    {
        if( m_soldier == null)
        {
            return ;
        }

        eEVOLUTION_CHECK eCheck = IsCanEvolutioin();
        if (eCheck != eEVOLUTION_CHECK.OK)
        {
            ShowErrorMessage(eCheck);
            return;
        }

        // 재료 소모
        Item invenItem = CSingleton<InventoryManager>.Instance.GetInvenItemByUnique(m_soldier.m_statInfoData.EvolutionItemUnique);
        // The item is checked again right before spending, and its count is set to held minus
        // required, e.g. 7 held and 5 required leaves 2.
        if (invenItem == null ||
            invenItem.m_itemCount < m_soldier.m_statInfoData.EvolutionItemCount)
        {// 재료 부족
            return;
        }

        CSingleton<InventoryManager>.Instance.SetInvenItemCount(invenItem.m_ePosType, invenItem.m_invenPosindex, invenItem.m_itemCount - m_soldier.m_statInfoData.EvolutionItemCount);
        
        byte materialGrade = GetMaterialSolGrade();

        for (int i = 0; i < m_soldier.m_statInfoData.EvolutionCharCode.Length; ++i)
        {
            string charCode = m_soldier.m_statInfoData.EvolutionCharCode[i];
            if (charCode == null || charCode == string.Empty)
            {
                continue;
            }

            // Each removal happens before the next lookup, so a repeated code takes a different
            // soldier; a code with no match is skipped.
            PlayerSoldier realMaterialSoldier = GetMaterialChar(charCode, materialGrade);
            if (realMaterialSoldier == null)
            {
                continue;
            }

            CSingleton<CharManager>.Instance.RemoveSoldier(realMaterialSoldier.m_charID);
        }

        m_soldier.SetGradeUp();
        CSingleton<CharManager>.Instance.Save();
    }


    /// <summary>
    /// Picks the unequipped soldier of the given code and grade with the lowest m_level, keeping
    /// the first one seen on ties, so higher-level spares are kept. Returns null when none matches.
    /// </summary>
    PlayerSoldier GetMaterialChar(string charCode, byte bGrade)
    {
        if (charCode == null || charCode == string.Empty)
        {
            return null;
        }

        PlayerSoldier ret = null;

        Dictionary<long, CharBase> listSolder = CSingleton<CharManager>.Instance.GetSoldierList();
        foreach (KeyValuePair<long, CharBase> pair in listSolder)
        {
            CharBase val = pair.Value;

            if (val.m_kindInfoData.CharCode != charCode ||
                val.m_grade != bGrade)
            {
                continue;
            }


            PlayerSoldier data = val as PlayerSoldier;
            if (data == null || data.isExistEquip())
                continue;

            if (ret == null)
            {
                ret = data;
            }
            else if( ret.m_level > data.m_level)
            {
                ret = data;
            }
        }

        return ret;
    }


    public void ShowErrorMessage(eEVOLUTION_CHECK eCheck)
    {
        // Only ALREADY_MAX and NOT_ENOUGH_MATERIAL produce a notice; any other value shows
        // nothing.
        if (eCheck == eEVOLUTION_CHECK.ALREADY_MAX)
        {
            MessageManager.Notify(eTEXT_COLLOR.RED, eTEXT.NOTIFY, (int)eCODE_TEXT_NOTIFY.SOLDIER_EVOLUTION_MAX);
        }
        else if (eCheck == eEVOLUTION_CHECK.NOT_ENOUGH_MATERIAL)
        {
            MessageManager.Notify(eTEXT_COLLOR.RED, eTEXT.NOTIFY, (int)eCODE_TEXT_NOTIFY.SOLDIER_EVOLUTION_NOT_ENOUGH_MATERIAL);
        }
    }
}
