/*
 * Holds one mission row and derives its clear conditions. Each of up to five level columns names a
 * tile worth 2 to that power. SetData stores these tiles as a list, as a set for IsExistCondition
 * and as grouped (tile, count) conditions, then caches the largest tile for GetBigest2048Num.
 */
using UnityEngine;
using System.Collections.Generic;

public class _2048MISSION_INFO
{
    public string Map_Code = string.Empty;
    public int Index;
    public int BitIndex;

    /// <summary>
    /// Holds one entry per distinct tile value, with Count equal to the number of level columns
    /// that named it.
    /// </summary>
    public List<_2048QuestClearCondition> m_listClearCondition = new List<_2048QuestClearCondition>();
    public List<int> m_listClearConditionLevel = new List<int>();
    public List<int> m_listClearCondition_2048Num = new List<int>();
    public HashSet<int> m_setClearCondition_2048Num = new HashSet<int>();

    public int Clear_Reward_Gold;
    public int Clear_Reward_Exp;

    public int StarMoveCount_3;
    public int StarMoveCount_2;
    public int HeartCost;

    private int m_Bigest2048Num = 0;
    public _2048MISSION_INFO()
    {

    }

    public void SetData(CDataReader.Row row)
    {
        int idx = 0;

        row.GetColumn(idx++, out Map_Code);
        row.GetColumn(idx++, out Index);
        row.GetColumn(idx++, out BitIndex);

        Dictionary<int, int> m_2048Count = new Dictionary<int, int>();
        int Clear_Level = 0;
        // Example: levels 3, 3, 5, 0, 0 give tiles 8, 8 and 32. Levels of zero or below are
        // skipped, so the conditions become (8, 2) and (32, 1) and the largest tile is 32.
        for (int i = 0; i < 5; ++i)
        {
            row.GetColumn(idx++, out Clear_Level);

            if (Clear_Level > 0)
            {
                m_listClearConditionLevel.Add(Clear_Level);
                m_listClearCondition_2048Num.Add((int)Mathf.Pow(2, Clear_Level));
                m_setClearCondition_2048Num.Add((int)Mathf.Pow(2, Clear_Level));

                int iNum = (int)Mathf.Pow(2, Clear_Level);
                if (!m_2048Count.ContainsKey(iNum))
                    m_2048Count.Add(iNum, 1);
                else
                    ++m_2048Count[iNum];
            }
        }

        foreach (var pair in m_2048Count)
        {
            _2048QuestClearCondition data = new _2048QuestClearCondition();
            data._2048Num = pair.Key;
            data.Count = pair.Value;

            m_listClearCondition.Add(data);
        }

        row.GetColumn(idx++, out Clear_Reward_Gold);
        row.GetColumn(idx++, out Clear_Reward_Exp);
        row.GetColumn(idx++, out StarMoveCount_3);
        row.GetColumn(idx++, out StarMoveCount_2);
        row.GetColumn(idx++, out HeartCost);

        // Stays 0 when no level column is positive.
        m_Bigest2048Num = 0;
        for (int i = 0; i < m_listClearCondition.Count; ++i)
        {
            if (m_Bigest2048Num < m_listClearCondition[i]._2048Num)
                m_Bigest2048Num = m_listClearCondition[i]._2048Num;
        }
    }

    public int GetBigest2048Num()
    {
        return m_Bigest2048Num;
    }

    public bool IsExistCondition(int num)
    {
        return m_setClearCondition_2048Num.Contains(num);
    }
}
