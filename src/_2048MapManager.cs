/*
 * Stores map, building, country-code, combo and gold-effect table data, and answers lookup and
 * purchase questions about maps. Maps are indexed twice, by Map_IDX and by Map_Code. Map order
 * comes from Map_IDX: the map before another is the one whose index is one lower. Buying checks
 * the user's money, the last bought map index and whether earlier missions are cleared, then
 * updates user, quest and world-map dialog state. Initialize constructs the table loaders and then
 * resolves the current stage map from the user's saved map code.
 */
using UnityEngine;
using System.Collections.Generic;

public class _2048MapManager : CSingleton<_2048MapManager>
{
    // 지역 데이터(Data)
    Dictionary<int, _2048_MAP_INFO> m_listMapInfo = new Dictionary<int, _2048_MAP_INFO>();
    /// <summary>
    /// Second index over the same map objects, keyed by Map_Code. AddMapInfoData fills both maps
    /// together.
    /// </summary>
    Dictionary<string, _2048_MAP_INFO> m_listMapInfo_MapCode = new Dictionary<string, _2048_MAP_INFO>();
    
    // 건물 데이터(Data)
    Dictionary<int, _2048_BUILDING_INFO> m_listBuildingInfoByLevel = new Dictionary<int, _2048_BUILDING_INFO>();
    /// <summary>
    /// Buildings keyed by the tile value shown on a block, alongside the by-level index above.
    /// </summary>
    Dictionary<int, _2048_BUILDING_INFO> m_listBuildingInfoByNum = new Dictionary<int, _2048_BUILDING_INFO>();
    
    // 특정 국가 건물/지역 아이콘 데이터
    Dictionary<string, _2048_COUNTRYCODE_INFO> m_listContryCode = new Dictionary<string, _2048_COUNTRYCODE_INFO>();

    // Info 정보
    public _2048_MAP_INFO m_curStageMapInfo;

    // 콤보 데이터
    Dictionary<int, _2048COMBO_INFO> m_listComboData = new Dictionary<int, _2048COMBO_INFO>();
    /// <summary>
    /// Overwritten by every AddComboData call, so it holds the row added last in table order.
    /// </summary>
    _2048COMBO_INFO m_lastComboData;
    
    // 골드 이펙트 데이터
    List<_2048GOLD_ANIMATION_INFO> m_listGoldEffectData = new List<_2048GOLD_ANIMATION_INFO>();
    
    _2048MapManager()
    {

    }
    
    public bool Initialize()
    {
        Table_2048_BUILDING_INFO temp0 = new Table_2048_BUILDING_INFO();
        Table_2048_MAP_INFO temp1 = new Table_2048_MAP_INFO();
        Table_2048_COUNTRYCODE_INFO temp2 = new Table_2048_COUNTRYCODE_INFO();
        Table_2048_COMBO_INFO temp3 = new Table_2048_COMBO_INFO();
        Table_2048GOLD_ANIMATION_INFO temp4 = new Table_2048GOLD_ANIMATION_INFO();
        // 다른 정보는 인게임 들어가서 세팅하기. Initialize에서 각 맵 정보마다 재생성 할 필요 X
        string curPlayMapCode = CSingleton<_2048User>.Instance.m_curPlayMapCode.Get();        
        // Null when the saved map code is empty or unknown. SetTestGrid then falls back to the map
        // with index 1.
        m_curStageMapInfo = CSingleton<_2048MapManager>.Instance.GetMapInfoData(curPlayMapCode);

        return true;
    }   
    
    #region 각종 정보 SET/GET
    public Dictionary<int, _2048_MAP_INFO> GetMapInfoList()
    {
        return m_listMapInfo;
    }

    public void AddMapInfoData(_2048_MAP_INFO info)
    {        
		// Dictionary.Add throws on a repeated Map_IDX or Map_Code, so each must be unique in the
		// table.
		m_listMapInfo.Add(info.Map_IDX, info);
        m_listMapInfo_MapCode.Add(info.Map_Code, info);
    }

	public _2048_MAP_INFO GetMapInfoData(int index)
	{
        if (m_listMapInfo.ContainsKey(index))
        {
            return m_listMapInfo[index];
        }

        return null;
	}

    public _2048_MAP_INFO GetMapInfoData(string mapCode)
    {
        if (m_listMapInfo_MapCode.ContainsKey(mapCode))
        {
            return m_listMapInfo_MapCode[mapCode];
        }

        return null;
    }

    public _2048_MAP_INFO GetBeforeMapInfoData(string mapCode)
    {
        _2048_MAP_INFO mapInfo = GetMapInfoData(mapCode);
        // Example: a map with Map_IDX 3 returns the map at index 2. If no map has index 2, or the
        // code is unknown, the result is null.
        if (mapInfo != null && GetMapInfoData(mapInfo.Map_IDX - 1) != null)
        {
            return m_listMapInfo[mapInfo.Map_IDX - 1];
        }

        return null;
    }

    /// <summary>
    /// Gives true only for a known map with no map one index lower. Unknown codes give false.
    /// </summary>
    public bool IsFirstMapData(string mapCode)
    {
        if (GetMapInfoData(mapCode) == null)
        {
            return false;
        }

        if(GetBeforeMapInfoData(mapCode) == null)
        {
            return true;
        }

        return false;
    }

    public bool IsBuyMap(string mapCode)
    {
        // 재화로 무료로 이동/구입 가능한 지역. (FIRST_MAP ~ KOREA_MAP)
        if(IsFirstMapData(mapCode) == true)
        {
            return true;
        }

        _2048_MAP_INFO mapInfo = GetMapInfoData(mapCode);
        if (mapInfo == null)
        {
            return false;
        }

        // Example: a last bought index of 4 makes every known map with index 1 to 4 count as
        // bought. 0 means none has been bought, and only the first map passes.
        int buyIndex = CSingleton<_2048User>.Instance.GetLastBuyMap();
        if (buyIndex == 0 || buyIndex < mapInfo.Map_IDX)
        {
            return false;
        }

        return true;
    }

    public Dictionary<int, _2048_BUILDING_INFO> GetBuildingDataList()
    {
        return m_listBuildingInfoByLevel;
    }

    public void AddBuildingData(_2048_BUILDING_INFO info)
    {
        // Add throws if two rows share a Level or a TileValue.
        m_listBuildingInfoByLevel.Add(info.Level, info);
        m_listBuildingInfoByNum.Add(info.TileValue, info);
    }

    public _2048_BUILDING_INFO GetBuildingData_ByLevel(int level)
    {
        if (m_listBuildingInfoByLevel.ContainsKey(level) == false)
        {
            // Missing levels are logged and return null, so callers must null-check.
            MessageManager.LogError(string.Format("GetBuildingData_Level NotExist {0}", level));
            return null;
        }

        return m_listBuildingInfoByLevel[level];
    }

    public _2048_BUILDING_INFO GetBuildingData_ByNum(int num)
    {
        if (m_listBuildingInfoByNum.ContainsKey(num) == false)
        {
            MessageManager.LogError(string.Format("GetBuildingData_Num NotExist {0}", num));
            return null;
        }

        return m_listBuildingInfoByNum[num];
    }

    public void AddContyCodeData(_2048_COUNTRYCODE_INFO info)
    {
        // The first row for a country code is kept, and later duplicates are skipped without
        // throwing.
        if (m_listContryCode.ContainsKey(info.CountryCode) == true)
        {
            return;
        }

        m_listContryCode.Add(info.CountryCode, info);
    }
    #endregion 각종 정보 SET/GET
    
    #region Combo
    public void AddComboData(_2048COMBO_INFO data)
    {
        m_listComboData.Add(data.Index, data);
        // Assumes combo rows arrive in index order when the last row is meant to be the highest
        // combo.
        m_lastComboData = data;
    }

    public _2048COMBO_INFO GetComboData(int comboCount)
    {
        if (m_listComboData.ContainsKey(comboCount) == false)
        {
            return null;
        }

        return m_listComboData[comboCount];
    }

    public _2048COMBO_INFO GetLastComboData()
    {
        return m_lastComboData;
    }
    #endregion Combo

    #region GoldPopulation
    public void AddGoldEffectInfoData(_2048GOLD_ANIMATION_INFO data)
    {
        m_listGoldEffectData.Add(data);
    }

    public _2048GOLD_ANIMATION_INFO GetGoldEffectInfoData(long gold)
    {        
        _2048GOLD_ANIMATION_INFO curInfo = null;
        // Keeps the last entry whose Gold threshold is at or below the amount, stopping at the
        // first larger one. This gives a step lookup only if rows are sorted by Gold ascending.
        // Example: thresholds 0, 100, 1000 and gold 500 return the 100 entry, while gold below the
        // first threshold returns null.
        for (int i = 0; i < m_listGoldEffectData.Count; ++i)
        {
            if (gold < m_listGoldEffectData[i].Gold)
            {
                break;
            }

            curInfo = m_listGoldEffectData[i];
        }

        return curInfo;
    }
    #endregion GoldPopulation

    public void SetTestGrid()
    {
        string mapCode = CSingleton<_2048User>.Instance.m_curPlayMapCode.Get();
        m_curStageMapInfo = CSingleton<_2048MapManager>.Instance.GetMapInfoData(mapCode);
        int curMissionIndex = CSingleton<_2048User>.Instance.GetMissionIndex();
        _2048MISSION_INFO missionInfo = CSingleton<_2048QuestManager>.Instance.GetMissionData(mapCode, curMissionIndex);
        // Both the map and the mission must resolve before the saved stage is used. A 4-sized grid
        // is built either way.
        if (m_curStageMapInfo != null && missionInfo != null)
        {
            CSingleton<_2048GridManager>.Instance.SetGrid(4, m_curStageMapInfo, missionInfo);
        }
        else
        {
            // The fallback reads map index 1 with the dictionary indexer, which throws if no map
            // has that index.
            CSingleton<_2048GridManager>.Instance.SetGrid(4, m_listMapInfo[1], CSingleton<_2048QuestManager>.Instance.GetCanPlayHighstMission(m_listMapInfo[1].Map_Code));
        }

        _2048MissionStartDlg startDlg = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048_MISSION_START_DLG) as _2048MissionStartDlg;
        if (startDlg != null)
        {
            startDlg.SetData(CSingleton<_2048QuestManager>.Instance.GetCurMission());
        }        
    }

    public string GetMapBlockImgKey(string Map_Code)
    {
        // The code "country" is resolved by using the current language name as the country-code
        // key. When that key is absent, the "COMMON" row is used, and that row must exist or the
        // indexer throws.
        if (Map_Code == "country")
        {
            string sLanguage = CSingleton<LanguageManager>.Instance.GetLanguage().ToString();
            if (m_listContryCode.ContainsKey(sLanguage) == true)
            {
                return m_listContryCode[sLanguage].Building_name;
            }

            return m_listContryCode["COMMON"].Building_name;
        }

        return Map_Code;
    }

    public int GetMapTextKey(string Map_Code)
    {
        if (Map_Code == "country")
        {
            string sLanguage = CSingleton<LanguageManager>.Instance.GetLanguage().ToString();
            if (m_listContryCode.ContainsKey(sLanguage) == true)
            {
                return m_listContryCode[sLanguage].MapTextKey;
            }

            return m_listContryCode["COMMON"].MapTextKey;
        }

        // Unknown map codes give text key 0.
        if (m_listMapInfo_MapCode.ContainsKey(Map_Code) == false)
        {
            return 0;
        }

        return m_listMapInfo_MapCode[Map_Code].Map_TextKey;
    }    

    public string GetMapName(string Map_Code)
    {
        return CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, CSingleton<_2048MapManager>.Instance.GetMapTextKey(Map_Code));
    }

    public string GetWorldIcon(string Map_Code)
	{
        if (Map_Code == "country")
        {
            string sLanguage = CSingleton<LanguageManager>.Instance.GetLanguage().ToString();
            if (m_listContryCode.ContainsKey(sLanguage) == true)
            {
                return m_listContryCode[sLanguage].WorldMapIcon;
            }

            return m_listContryCode["COMMON"].WorldMapIcon;
        }

        _2048_MAP_INFO info = null;
        // Unknown map codes give an empty icon name.
        if(m_listMapInfo_MapCode.ContainsKey(Map_Code) == false)
        {
            return string.Empty;
        }

        info = m_listMapInfo_MapCode[Map_Code];

        return info.Map_Icon;
	}

    /// <summary>
    /// Returns false for an unknown map, a cost above current money, a map already bought, or a map
    /// whose earlier missions are not all cleared.
    /// </summary>
    public bool IsCanBuyMap(string mapCode)
    {
        _2048_MAP_INFO mapInfo = CSingleton<_2048MapManager>.Instance.GetMapInfoData(mapCode);
        if (mapInfo == null)
        {
            return false;
        }

        if (mapInfo.Cost_Map > CSingleton<_2048User>.Instance.m_money.Get())
        {
            return false;
        }

        if (CSingleton<_2048MapManager>.Instance.IsBuyMap(mapCode) == true)
        {
            return false;
        }

        if (CSingleton<_2048QuestManager>.Instance.IsBeforeMapMissionAllClear(mapCode) == false)
        {
            return false;
        }

        return true;
    }

    public bool IsCanBuyMapCondition(string mapCode)
    {
        _2048_MAP_INFO info = GetMapInfoData(mapCode);
        if(info == null)
        {
            return false;            
        }

        if(CSingleton<_2048MapManager>.Instance.IsCanBuyMap(info.Map_Code) == false)
        {
            return false;
        }

        // The money check repeats the one inside IsCanBuyMap, so this result matches IsCanBuyMap
        // for any known code.
        if(CSingleton<_2048User>.Instance.m_money.Get() < info.Cost_Map)
        {
            return false;
        }

        return true;
    }

    public bool SetBuyMap(string mapCode)
    {
        _2048_MAP_INFO info = GetMapInfoData(mapCode);
        if(info == null)
        {
            return false;            
        }

        if (IsCanBuyMapCondition(mapCode) == false)
        {
            return false;
        }

        // The purchase is recorded before the money is deducted. Missions of the new map are then
        // reset, and its highest playable mission is set.
        CSingleton<_2048User>.Instance.SaveLastBuyMap(info.Map_IDX);
        CSingleton<_2048QuestManager>.Instance.ResetClearMission(info.Map_Code); // HistoryData문제(Reflesh) 관련 1
        CSingleton<_2048User>.Instance.m_money.SetMinus(info.Cost_Map);
        CSingleton<_2048QuestManager>.Instance.SetCanPlayHighstMission(info.Map_Code); // Reflesh 관련!

        _2048WorldMapDlg sub = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE._2048WORLDMAP_DLG) as _2048WorldMapDlg;
        if (sub != null)
        {
            sub.Reflesh_BuyMap(info.Map_Code);

            // Re-runs the selected entry's click handler so it acts again with the map now bought.
            if(sub.m_subDlg.m_selectedSubDlg != null)
            {
                sub.m_subDlg.m_selectedSubDlg.OnClick();
            }
        }

        return true;
    }
}
