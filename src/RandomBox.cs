/*
 * Picks one of a set of weighted objects at random, after an optional failure check. Add
 * accumulates each rate into m_totalRate. GetRandItem draws a number below that total and walks
 * the entries, summing rates until the running sum passes the draw.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RandomBoxData
{
    public int m_index;
    public int m_rate;
    public object m_obj;
}

/// <summary>
/// 랜덤 박스
/// </summary>
public class RandomBox
{
    private int m_totalRate = 0;

    // 실패 확률
    public int m_failRate = 0;

    private Dictionary<int, RandomBoxData> m_listRandData = new Dictionary<int, RandomBoxData>();
    
    /// <summary>
    /// 현재 박스 안에 저장된 아이템수
    /// </summary>
    public int GetRandomCount()
    {
        return m_listRandData.Count;
    }

    /// <summary>
    /// 박스 다 비워
    /// </summary>
    public void Clear()
    {
        m_listRandData.Clear();
        m_failRate = 0;
        m_totalRate = 0;
    }

    /// <summary>
    /// 아이템 하나 추가
    /// </summary>
    public void Add(int index, int rate, object obj)
    {
        // A duplicate index is logged and ignored, so its rate is not added to the total.
        if (m_listRandData.ContainsKey(index))
        {
            MessageManager.LogError("RandomBox Add {0}", index);
            return;
        }

        RandomBoxData temp = new RandomBoxData();
        temp.m_index = index;
        temp.m_rate = rate;
        temp.m_obj = obj;

        m_listRandData.Add(temp.m_index, temp);
        m_totalRate += rate;

    }

    /// <summary>
    /// 아이템 하나 가져옴
    /// </summary>
    public object GetRandItem()
    {
        // 확률상 실패가 있을경우
        if (m_failRate > 0 && IsFail())
            return null;

        // Both bounds are ints, so the draw is a whole number from 0 to m_totalRate - 1. With
        // rates 30 and 70, a draw of 29 picks the first entry and a draw of 30 picks the second.
        float value = UnityEngine.Random.Range(0, m_totalRate);
        float totalvalue = 0;
        foreach (RandomBoxData randData in m_listRandData.Values)
        {
            totalvalue += randData.m_rate;
            if (totalvalue > value)
            {
                return randData.m_obj;
            }
        }

        // Reached with no entries, or when every rate is zero, since the running total then never
        // exceeds the draw.
        return null;
    }

    /// <summary>
    /// 실패 했니
    /// </summary>
    public bool IsFail()
    {
        // The chance is out of a million: an m_failRate of 50000 fails on draws 0 to 49999, which
        // is 5%.
        float value = UnityEngine.Random.Range(0, 1000000);
        if (m_failRate > value)
            return true;
        return false;
    }
}
