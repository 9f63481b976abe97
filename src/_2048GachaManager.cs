/*
 * Holds gacha table data per get-type and draws random entries. Initialize only constructs the two
 * table loader objects. Each _2048GACHA_INFO row is stored in a two-key lookup by type and index,
 * and is also added with its Rate to a RandomBox for its type. GetGachaRandomData draws only among
 * rows registered for that type. Gold and gem costs and the free-gacha recharge delay are public
 * fields.
 */
using UnityEngine;
using System.Collections.Generic;

public class _2048GachaManager : CSingleton<_2048GachaManager>
{
    MultiKeyDictionary<eGACHA_GET_TYPE, int, _2048GACHA_INFO> m_dicGachaData_ByIndex = new MultiKeyDictionary<eGACHA_GET_TYPE, int, _2048GACHA_INFO>();

    public MultiKeyDictionary<eGACHA_GET_TYPE, string, int, _2048GACHA_DETAIL> m_listGachaDetailData = new MultiKeyDictionary<eGACHA_GET_TYPE, string, int, _2048GACHA_DETAIL>();

    Dictionary<eGACHA_GET_TYPE, RandomBox> m_listGachaInfoBox = new Dictionary<eGACHA_GET_TYPE, RandomBox>();
    
    public int GOLD_GACHA_COST = 100000; // 가챠 100,000 골드 차감
    public int GEM_GACHA_COST = 1000; // 다이아 1,000 차감

    public int FREE_GACHA_DELAYTIME_PER_SEC = 14400; // 14,400초 지나면 충전됨(4시간)

    _2048GachaManager()
    {

    }

    public bool Initialize()
    {
        Table_2048GACHA_INFO temp = new Table_2048GACHA_INFO();
        Table_2048GACHA_DETAIL temp2 = new Table_2048GACHA_DETAIL();
        return true;
    }

    public void AddGachaData(_2048GACHA_INFO data)
    {
        // When AddSafeDic returns false for a repeated type and index pair, the method stops, so
        // that row never reaches the random box.
        if (GameTool.AddSafeDic(m_dicGachaData_ByIndex, data.eGachaGetType, data.index, data) == false)
        {
            return;
        }

        if (false == m_listGachaInfoBox.ContainsKey(data.eGachaGetType))
        {
            // The random box for a type is created the first time a row of that type arrives.
            m_listGachaInfoBox[data.eGachaGetType] = new RandomBox();
        }

        m_listGachaInfoBox[data.eGachaGetType].Add(data.index, data.Rate, data);
    }

    public _2048GACHA_INFO GetGachData(eGACHA_GET_TYPE eType, int index)
    {
        return GameTool.GetSafeDic(m_dicGachaData_ByIndex, eType, index);
    }

    public void AddGachaDetailData(_2048GACHA_DETAIL data)
    {
        GameTool.AddSafeDic(m_listGachaDetailData, data.eGachaGetType, data.GachaCode, data.index, data);
    }
    
    public _2048GACHA_INFO GetGachaRandomData(eGACHA_GET_TYPE eType)
    {
        // A type with no rows gives null instead of a lookup exception.
        if (false == m_listGachaInfoBox.ContainsKey(eType))
        {
            return null;
        }

        return m_listGachaInfoBox[eType].GetRandItem() as _2048GACHA_INFO;
    }
}
