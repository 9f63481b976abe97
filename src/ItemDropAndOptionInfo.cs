/*
 * Holds weighted random tables. DropItemInfo accumulates drop entries with their probabilities,
 * then creates one item by walking cumulative weights against a roll. ItemOptionInfo only gathers
 * option entries and their summed rate for one value band.
 */
using System;
using System.Collections.Generic;
using DEFINE;
using DATABASE;

public class DropItemInfo
{
    // total min max, bonuscount
    float m_fTotalRate;

    // itemID, min , max , rate
    List<ITEM_DROP> m_listDropItemData = new List<ITEM_DROP>();

    // 생성자
    public DropItemInfo() { }

    /// <summary>
    /// The running total is kept in step with the list, and both pickers compare their roll against
    /// it.
    /// </summary>
    public void AddDropItemData(ITEM_DROP drop)
    {
        m_listDropItemData.Add(drop);

        m_fTotalRate += drop.ItemProb;
    }

    public Item GetRandDropItem()
    {
        // An integer roll of 0..999999 divided by 10000 gives 0 to 99.9999, so ItemProb works as a
        // percent. A total of 30 drops something about 30% of the time.
        float fRand = UnityEngine.Random.Range(0, 1000000);
        fRand /= 10000;

        // 드롭이 되지 않았다.
        if (m_fTotalRate < fRand) return null;

        // 아이템을 가져오자.
        float fCmpTotal = 0;
        foreach (ITEM_DROP drop in m_listDropItemData)
        {
            fCmpTotal += drop.ItemProb;

            // With weights 10 and 20, a roll of 25 passes the first entry (10) and selects the
            // second (30).
            if (fCmpTotal >= fRand)
            {
                // 아이템 갯수를 구함.
                int nCount = UnityEngine.Random.Range(drop.ItemNumMin, drop.ItemNumMax);

                Item item = CSingleton<ItemManager>.Instance.GetCreateItem(drop.ItemUnique, nCount, true, true);
                return item;
            }
        }

        return null;
    }
    
    public Item GetFixedRandItem()
    {
        // The roll never exceeds the total, so a non-empty table always yields an item; an empty
        // table returns null.
        float fRand = UnityEngine.Random.Range(0f, m_fTotalRate);

        // 아이템을 가져오자.
        float fCmpTotal = 0;
        foreach (ITEM_DROP drop in m_listDropItemData)
        {
            fCmpTotal += drop.ItemProb;

            if (fCmpTotal >= fRand)
            {
                // 아이템 갯수를 구함.
                int nCount = UnityEngine.Random.Range(drop.ItemNumMin, drop.ItemNumMax);

                Item item = CSingleton<ItemManager>.Instance.GetCreateItem(drop.ItemUnique, nCount, true, true);
                return item;
            }
        }

        return null;
    }
}

// 특정 값대의 랜덤 옵션 테이블 클래스
public class ItemOptionInfo
{
    public int m_ItemGroupUnique;

    public int m_totalRate;

    // 이 값대의 옵션 데이터들
    public List<ITEM_OPTION_INFO> m_listOptioninfo = new List<ITEM_OPTION_INFO>();

    // 생성자
    public ItemOptionInfo() { }

    public void AddItemOptionInfo(ITEM_OPTION_INFO data)
    {
        m_listOptioninfo.Add(data);

        m_totalRate += data.Rate;
    }
}
