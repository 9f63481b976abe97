/*
 * Singleton that keeps every parsed daily reward row in a list. It also keeps one RandomBox per
 * Type, filled with each row's Index, Prob and the row itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class DailyAccessInfoList : CSingleton<DailyAccessInfoList>
{
    public List<DailyAccessInfoData> RewardLists = new List<DailyAccessInfoData>();
    public Dictionary<int, RandomBox> m_dicRandom = new Dictionary<int, RandomBox>();

    private DailyAccessInfoList()
    {

    }

    /// <summary>
    /// Empties each box but keeps the dictionary keys, so later SetData calls reuse the same box
    /// per Type.
    /// </summary>
    public void SetClearRandomBox()
    {
        foreach (RandomBox box in m_dicRandom.Values)
        {
            box.Clear();
        }
    }

    public void SetData(DailyAccessInfoData data)
    {
        RewardLists.Add(data);
        
        if(!m_dicRandom.ContainsKey(data.Type))
        {
            m_dicRandom.Add(data.Type, new RandomBox());
        }

        m_dicRandom[data.Type].Add(data.Index, data.Prob, data);
    }
}
