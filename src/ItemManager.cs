/*
 * Keeps the item data tables in dictionaries for lookup by unique, grade, level, drop code or
 * option group. The Add methods fill the tables and the getters read them; several getters
 * construct the matching Table_ class when their dictionary is still empty, before the lookup.
 * GetCreateItem builds new Item instances from this data. It takes a fresh ID from a counter that
 * SetLoadedItemID raises to the highest loaded ID, and it can roll a weighted random grade and
 * random options.
 */
using System;
using System.Collections.Generic;

public class ItemManager : CSingleton<ItemManager>
{
    private Dictionary<int, EQUIP_LEVEL_PANALTY> m_WeaponLevelPanaltyData = new Dictionary<int, EQUIP_LEVEL_PANALTY>();
    private Dictionary<eITEM_TYPE, ITEM_TYPE_INFO> m_listItemTypeInfoData = new Dictionary<eITEM_TYPE, ITEM_TYPE_INFO>();
    private Dictionary<int, ITEM_INFO> m_listItemInfoData = new Dictionary<int, ITEM_INFO>();
    private Dictionary<eITEM_GRADE, ITEM_GRADE> m_listItemGradeData = new Dictionary<eITEM_GRADE, ITEM_GRADE>();
    private Dictionary<int, ITEM_REINFORCE> m_listItemReinforceData = new Dictionary<int, ITEM_REINFORCE>();
    private Dictionary<int, Dictionary<eITEM_GRADE, ITEM_BREAKE>> m_listItemBreakeData = new Dictionary<int, Dictionary<eITEM_GRADE, ITEM_BREAKE>>();
    private Dictionary<string, DropItemInfo> m_listDropData = new Dictionary<string, DropItemInfo>();
    private Dictionary<int, ItemOptionInfo> m_listItemOption = new Dictionary<int, ItemOptionInfo>();
    
    public int SellMoneyRate;

    private int m_totalDropGradeRate;

    private long m_lastItemID;

    private ItemManager()
    {
    }

    public bool Initialize()
    {
        // The table objects are constructed here and not kept; true is returned in every case.
        Table_ITEM_ARMOR armor_data = new Table_ITEM_ARMOR();
        Table_ITEM_WEAPON weapon_data = new Table_ITEM_WEAPON();
        Table_ITEM_MATERIAL material_data = new Table_ITEM_MATERIAL();
        Table_ITEM_SUPPLIES supplies_data = new Table_ITEM_SUPPLIES();
        Table_ITEM_DROP drop_data = new Table_ITEM_DROP();

        return true;
    }

    public string GetItemNameByUnique(int unique)
    {
        ITEM_INFO info = GetItemInfoData(unique);
        if (info == null)
        {
            // An unknown unique gives an empty name rather than null.
            return string.Empty;
        }

        return info.GetItemName();
    }

    /// <summary>
    /// Pre-increments from the highest ID loaded, so the first ID of a new save is 1.
    /// </summary>
    public long GetLastItemID()
    {
        return ++m_lastItemID;
    }

    public void SetLoadedItemID(long itemID)
    {
        // Keeps the highest ID seen: loading IDs 3, 7 and 5 leaves 7, so the next GetLastItemID
        // returns 8.
        if (m_lastItemID < itemID)
            m_lastItemID = itemID;
    }

    public Item GetCreateItem(int itemUnique, int itemCount = 1, bool isRandomItemRank = false, bool isRandomOption = false)
    {
        // NORMAL is used unless a random grade is asked for and GetRandomItemRank returns one.
        eITEM_GRADE eGrade = eITEM_GRADE.NORMAL;
        if(isRandomItemRank)
        {
            ITEM_GRADE grade = GetRandomItemRank();
            if(grade != null)
            {
                eGrade = grade.eItemGrade;
            }
        }

        return GetCreateItem(itemUnique, itemCount, eGrade, isRandomOption);
    }

    public Item GetCreateItem(int itemUnique, int itemCount, eITEM_GRADE eGrade, bool isRandomOption = false)
    {
        // An unknown unique returns null without taking an ID. A known one takes the next ID,
        // starts at level 1, and gets random options only when they are asked for and its group
        // unique is above 0.
        if (m_listItemInfoData.ContainsKey(itemUnique))
        {
            ITEM_GRADE grade = GetItemGradeData(eGrade);
            Item newItem = new Item(GetLastItemID(), itemCount, m_listItemInfoData[itemUnique], grade);
            newItem.m_level = 1;
            if (isRandomOption && newItem.GetItemData().ItemGroupUnique > 0)
            {
                SetRankdomOption(newItem, newItem.GetItemData().ItemGroupUnique);
            }
            return newItem;
        }

        return null;
    }

    public void SetRankdomOption(Item item, int itemGroupUnique)
    {
        // Items that cannot take options, or whose group has no option data, are left unchanged.
        if (!item.m_isCanOption)
        {
            return;
        }

        ItemOptionInfo optionInfo = GetItemOptionInfo(itemGroupUnique);
        if (optionInfo == null)
        {
            return;
        }

        // Each picked option's rate is taken out of the total, so later draws range only over what
        // is left. Entries already on the item are skipped and take no share of the roll.
        int totalOptionRate = optionInfo.m_totalRate;
        // One draw per AddOptionCount of the item's grade. Each draw walks the options,
        // subtracting every unskipped rate below the roll and picking the first whose rate is at
        // least what remains. With A 50, B 30, C 20 and a total of 100, a roll of 60 passes A
        // (60-50=10) and picks B, and the total drops to 70. If IsExistOption then reports B, a
        // next roll of 55 passes A to 5, skips B and picks C. A draw that passes every option adds
        // nothing.
        for (int i = 0; i < item.m_gradeData.AddOptionCount; ++i)
        {
            int rand = UnityEngine.Random.Range(0, totalOptionRate);            
            for(int j = 0; j < optionInfo.m_listOptioninfo.Count; ++j)
            {
                if (item.IsExistOption(optionInfo.m_listOptioninfo[j].eOptionType))
                {
                    continue;
                }

                if (optionInfo.m_listOptioninfo[j].Rate < rand)
                {
                    rand -= optionInfo.m_listOptioninfo[j].Rate;
                }
                else
                {
                    item.AddItemSkillOption(optionInfo.m_listOptioninfo[j].GetSkillOption());
                    totalOptionRate -= optionInfo.m_listOptioninfo[j].Rate;
                    break;
                }
            }
        }
    }

    public void AddWeaponLevelPanaltyData(EQUIP_LEVEL_PANALTY data)
    {
        // A level already present is logged and the new row dropped.
        if (m_WeaponLevelPanaltyData.ContainsKey(data.level))
        {
            MessageManager.LogError(string.Format("m_WeaponLevelPanaltyData Exist Key {0}", data.level));
            return;
        }

        m_WeaponLevelPanaltyData.Add(data.level, data);
    }

    public float GetEquipPanaltyRate(int levelGap)
    {
        // A gap of zero or less carries no penalty.
        if (levelGap <= 0)
            return 0f;

        float panaltyRate = 0f;
        
        // Entries are walked in enumeration order as if levels ascend, keeping the rate of the
        // last level not above the gap, as a fraction. With 5→10 and 10→25, a gap of 3 gives 0, 7
        // gives 0.1 and 12 gives 0.25.
        foreach (var info in m_WeaponLevelPanaltyData)
        {
            if (levelGap < info.Key)
                break;

            panaltyRate = info.Value.rate / 100f;

            if (levelGap == info.Key)
                break;
        }

        return panaltyRate;
    }

    public void AddItemTypeInfoData(ITEM_TYPE_INFO info)
    {
        if (m_listItemTypeInfoData.ContainsKey(info.eItemType))
        {
            MessageManager.LogError(string.Format("m_listItemTypeInfoData Exist key {0}", info.eItemType));
            return;
        }
        m_listItemTypeInfoData.Add(info.eItemType, info);
    }

    public ITEM_TYPE_INFO GetItemTypeInfoData(eITEM_TYPE eItemType)
    {
        // The type table is constructed when nothing is loaded yet; the lookup below then reads
        // the dictionary either way.
        if (m_listItemTypeInfoData.Count <= 0)
        {
            Table_ITEM_TYPE_INFO typeInfo = new Table_ITEM_TYPE_INFO();
        }

        if (!m_listItemTypeInfoData.ContainsKey(eItemType))
        {
            MessageManager.LogError(string.Format("Not Match ITEM_TYPE_INFO {0}", eItemType));
            return null;
        }

        return m_listItemTypeInfoData[eItemType];
    }

    public void AddItemInfoData(ITEM_ARMOR data)
    {
        ITEM_INFO info = new ITEM_INFO();
        info.SetData(data);
        // Dictionary.Add throws on a repeated ItemUnique, unlike AddItemGradeData and similar
        // adders that log and skip duplicates.
        m_listItemInfoData.Add(data.ItemUnique, info);
    }

    public void AddItemInfoData(ITEM_WEAPON data)
    {
        ITEM_INFO info = new ITEM_INFO();
        info.SetData(data);
        m_listItemInfoData.Add(data.ItemUnique, info);
    }

    public void AddItemInfoData(ITEM_MATERIAL data)
    {
        ITEM_INFO info = new ITEM_INFO();
        info.SetData(data);
        m_listItemInfoData.Add(data.ItemUnique, info);
    }

    public void AddItemInfoData(ITEM_SUPPLIES data)
    {       
        ITEM_INFO info = new ITEM_INFO();
        info.SetData(data);
        m_listItemInfoData.Add(data.ItemUnique, info);
    }

    public ITEM_INFO GetItemInfoData(int itemUnique)
    {
        if (!m_listItemInfoData.ContainsKey(itemUnique))
        {
            return null;
        }

        return m_listItemInfoData[itemUnique];
    }

    public void AddDropItemData(ITEM_DROP data)
    {
        // Rows sharing a drop code are collected into one DropItemInfo.
        if (!m_listDropData.ContainsKey(data.ItemDropCode))
        {
            m_listDropData.Add(data.ItemDropCode, new DropItemInfo());
        }
        DropItemInfo info = m_listDropData[data.ItemDropCode];
        info.AddDropItemData(data);
    }

    public DropItemInfo GetDropItemInfo(string itemDropCode)
    {
        if (!m_listDropData.ContainsKey(itemDropCode))
        {
            return null;
        }

        return m_listDropData[itemDropCode];
    }

    public void AddItemGradeData(ITEM_GRADE data)
    {
        // Rejecting a repeated grade also keeps its rate from being counted twice in
        // m_totalDropGradeRate.
        if (m_listItemGradeData.ContainsKey(data.eItemGrade))
        {
            MessageManager.LogError(string.Format("AddItemGradeData Exist ITEM_RANK {0}", data.eItemGrade));
            return;
        }
        m_listItemGradeData.Add(data.eItemGrade, data);

        // The running total is the range GetRandomItemRank rolls over.
        m_totalDropGradeRate += data.BaseProductRate;
    }

    public ITEM_GRADE GetItemGradeData(eITEM_GRADE eItemRank)
    {
        if (m_listItemGradeData.Count <= 0)
        {
            Table_ITEM_GRADE rankInfo = new Table_ITEM_GRADE();
        }
        
        if (!m_listItemGradeData.ContainsKey(eItemRank))
        {
            MessageManager.LogError(string.Format("Not Exist ITEM_GRADE {0}", eItemRank));
            return null;
        }

        return m_listItemGradeData[eItemRank];
    }

    public ITEM_GRADE GetRandomItemRank()
    {
        if (m_listItemGradeData.Count <= 0)
        {
            Table_ITEM_GRADE rankInfo = new Table_ITEM_GRADE();
        }

        // Weighted pick in enumeration order: with NORMAL 70 and RARE 30 the total is 100, and a
        // roll of 85 fails NORMAL, drops to 15 and picks RARE. If no grades are present or every
        // rate is 0, null is returned.
        int rand = UnityEngine.Random.Range(0, m_totalDropGradeRate);
        foreach (var info in m_listItemGradeData)
        {
            ITEM_GRADE data = info.Value;
            if (data.BaseProductRate > rand)
            {
                return data;
            }
            else
            {
                rand -= data.BaseProductRate;
            }
        }

        return null;
    }

    public void AddItemOptionInfoData(ITEM_OPTION_INFO data)
    {
        // Rows sharing an ItemGroupUnique are collected into one ItemOptionInfo, whose option list
        // and total rate SetRankdomOption reads.
        if (!m_listItemOption.ContainsKey(data.ItemGroupUnique))
        {
            m_listItemOption.Add(data.ItemGroupUnique, new ItemOptionInfo());
        }
        ItemOptionInfo info = m_listItemOption[data.ItemGroupUnique];
        info.AddItemOptionInfo(data);
    }

    public ItemOptionInfo GetItemOptionInfo(int ItemGroupUnique)
    {
        if (m_listItemOption.Count <= 0)
        {
            Table_ITEM_OPTION_INFO optionInfo = new Table_ITEM_OPTION_INFO();
        }
        if (!m_listItemOption.ContainsKey(ItemGroupUnique))
        {
            // A group with no rows is logged and null is returned, which SetRankdomOption treats
            // as having no options.
            MessageManager.LogError("GetItemOptionInfo - Not Exist ItemGroupUnique {0}", ItemGroupUnique);
            return null;
        }
        return m_listItemOption[ItemGroupUnique];
    }

#region ReinforceData
    public void AddReinforceData(ITEM_REINFORCE data)
    {
        if (m_listItemReinforceData.ContainsKey(data.reinforceRank))
        {
            MessageManager.LogError(string.Format("AddReinforceData Exist ITEM_REINFORCE {0}", data.reinforceRank));
            return;
        }
        m_listItemReinforceData.Add(data.reinforceRank, data);
    }

    public ITEM_REINFORCE GetReinforceData(int reinforceRank)
    {
        if (m_listItemReinforceData.Count <= 0)
        {
            Table_ITEM_REINFORCE info = new Table_ITEM_REINFORCE();
        }

        if (!m_listItemReinforceData.ContainsKey(reinforceRank))
        {
            MessageManager.LogError(string.Format("GetReinforceData not Exist ITEM_REINFORCE index {0}", reinforceRank));
            return null;
        }

        return m_listItemReinforceData[reinforceRank];
    }
#endregion

#region BreakeData
    public void AddItemBreakData(ITEM_BREAKE data)
    {
        // Break rows are grouped by level, then keyed by grade; a repeated level and grade pair
        // makes Dictionary.Add throw.
        if (!m_listItemBreakeData.ContainsKey(data.Level))
        {
            m_listItemBreakeData.Add(data.Level, new Dictionary<eITEM_GRADE, ITEM_BREAKE>());
        }
        Dictionary<eITEM_GRADE, ITEM_BREAKE> dic = m_listItemBreakeData[data.Level];
        dic.Add(data.eItemRank, data);
    }

    public ITEM_BREAKE GetItemBreakData(int level, eITEM_GRADE eGrade)
    {
        if (m_listItemBreakeData.Count <= 0)
        {
            Table_ITEM_BREAKE info = new Table_ITEM_BREAKE();
        }

        Dictionary<eITEM_GRADE, ITEM_BREAKE> data = null;
        // Takes the first level's table, then moves to each later level strictly below the
        // requested one, stopping at the first that is not. With levels 10, 20 and 30, level 25
        // uses 20, level 20 uses 10, and level 5 uses 10.
        foreach (var info in m_listItemBreakeData)
        {
            int curLevel = info.Key;
            if(data == null || curLevel < level)
            {
                data = info.Value;
            }
            else
            {
                break;
            }
        }

        // A grade missing from the chosen level gives null.
        if (!data.ContainsKey(eGrade))
        {
            return null;
        }

        return data[eGrade];
    }
#endregion
}
