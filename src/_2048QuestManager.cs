/*
 * Tracks mission progress for each map. Mission rows arrive through AddMissionData into a table
 * with two keys, map code and index. The PlayerPrefs key "MISSION_" plus a map code holds the
 * highest cleared mission index, and that key plus a mission index holds the best move count.
 * SetCanPlayHighstMission caches the next playable mission for a map once the map is unlocked,
 * bought, and the previous map's last mission is cleared. SetMission picks the current mission,
 * CheckQeustClear compares the grid's tile statistics with its conditions, and SetClearMission
 * saves progress and refreshes the cache.
 */
using UnityEngine;
using System.Collections.Generic;

public class _2048QuestManager : CSingleton<_2048QuestManager>
{
    _2048MISSION_INFO m_curMission = null;

    private const string STR_MISSION_SAVE = "MISSION_";
    private const string STR_CHALLENGE_SAVE = "CHALLENGE_";

    private MultiKeyDictionary<string, int, _2048MISSION_INFO> m_listMissionData = new MultiKeyDictionary<string, int, _2048MISSION_INFO>();
    /// <summary>
    /// Filled by SetCanPlayHighstMission; a map with no entry has no playable mission.
    /// </summary>
    private Dictionary<string, _2048MISSION_INFO> m_listCanPlayLastMission = new Dictionary<string, _2048MISSION_INFO>();

    private PlayerPrefsBitSave m_firstClearMission = new PlayerPrefsBitSave("_2048FirstClearMission");

    private _2048QuestManager()
    {
        
    }

    public bool Initialize()
    {
        new Table_2048MISSION_INFO();

        // Depends on the map manager's list already being loaded; a map missing from that list
        // gets no playable mission.
        var mapList = CSingleton<_2048MapManager>.Instance.GetMapInfoList();
        foreach (var data in mapList.Values)
        {
            SetCanPlayHighstMission(data.Map_Code);
        }

        return true;
    }

    public string GetClearMoveCount_SaveString(_2048MISSION_INFO data)
    {
        // Example: map code "A" with index 3 gives the key "MISSION_A3".
        return STR_MISSION_SAVE + data.Map_Code + data.Index;
    }

    public int GetClearMoveCount(_2048MISSION_INFO data)
    {
        // Returns 0 when no best count is saved, and SetClearMission treats 0 as no record.
        return PlayerPrefs.GetInt(GetClearMoveCount_SaveString(data));
    }

    public void Reset()
    {
        var listKey = m_listMissionData.Keys;
        foreach (var code in listKey)
        {
            // Zeroes the progress key for each key that the mission table exposes.
            PlayerPrefs.SetInt(STR_MISSION_SAVE + code, 0);
        }

        var mapList = CSingleton<_2048MapManager>.Instance.GetMapInfoList();
        foreach (var data in mapList.Values)
        {
            PlayerPrefs.SetInt(STR_MISSION_SAVE + data.Map_Code, 0);
            // Progress has to be zeroed before recomputing, because SetCanPlayHighstMission reads
            // the saved index.
            SetCanPlayHighstMission(data.Map_Code);
        }

        m_curMission = null;
    }

    public _2048MISSION_INFO GetLastClearMission(string mapCode)
    {
        int iMission = PlayerPrefs.GetInt(STR_MISSION_SAVE + mapCode);
        if (!m_listMissionData.ContainsKey(mapCode, iMission))
            return null;

        return m_listMissionData[mapCode, iMission];
    }


    public void SetCanPlayHighstMission(string mapCode)
    {
        // Drops the old entry first, so every early return below leaves the map with no playable
        // mission.
        if (m_listCanPlayLastMission.ContainsKey(mapCode))
            m_listCanPlayLastMission.Remove(mapCode);

        _2048_MAP_INFO mapData = CSingleton<_2048MapManager>.Instance.GetMapInfoData(mapCode);
        if (mapData == null || mapData.Map_Level > CSingleton<_2048User>.Instance.GetLevel())
            return;

        if (!CSingleton<_2048MapManager>.Instance.IsBuyMap(mapCode))
            return;

        if (!IsBeforeMapMissionAllClear(mapCode))
            return;

        _2048MISSION_INFO lastClear = null;
        // Starts from the saved cleared index and prefers the next mission. Examples: saved 3 with
        // missions 1 to 5 gives 4; saved 5 with no mission 6 keeps 5; saved 0 with no mission 0
        // gives 1.
        int iMission = PlayerPrefs.GetInt(STR_MISSION_SAVE + mapCode);
        if (m_listMissionData.ContainsKey(mapCode, iMission))
            lastClear = m_listMissionData[mapCode, iMission];

        ++iMission;
        if (m_listMissionData.ContainsKey(mapCode, iMission))
            lastClear = m_listMissionData[mapCode, iMission];

        // If neither mission exists, the map stays out of the cache.
        if (lastClear == null)
            return;

        if (m_listCanPlayLastMission.ContainsKey(mapCode))
            m_listCanPlayLastMission[mapCode] = lastClear;
        else
            m_listCanPlayLastMission.Add(mapCode, lastClear);
    }

    /// <summary>
    /// A map with no previous map counts as cleared. Otherwise the previous map must be within the
    /// user's level, bought, and have its last mission cleared.
    /// </summary>
    public bool IsBeforeMapMissionAllClear(string mapCode)
    {
        _2048_MAP_INFO mapData = CSingleton<_2048MapManager>.Instance.GetBeforeMapInfoData(mapCode);
        if (mapData == null)
            return true;

        if (mapData.Map_Level > CSingleton<_2048User>.Instance.GetLevel() || !CSingleton<_2048MapManager>.Instance.IsBuyMap(mapData.Map_Code))
            return false;

        _2048MISSION_INFO data = GetLastMissionData(mapData.Map_Code);
        if (data == null)
            return false;

        if (!IsClearMission(data))
            return false;

        return true;
    }

    public _2048MISSION_INFO GetCanPlayHighstMission(string mapCode)
    {
        if (m_listCanPlayLastMission.ContainsKey(mapCode))
            return m_listCanPlayLastMission[mapCode];

        return null;
    }

    public bool IsCanPlayMission(_2048MISSION_INFO data)
    {
        var lastMission = CSingleton<_2048QuestManager>.Instance.GetCanPlayHighstMission(data.Map_Code);
        // Any mission at or below the cached index is playable; with no cached mission, none is.
        if (lastMission != null && lastMission.Index >= data.Index)
            return true;

        return false;
    }

    public _2048MISSION_INFO GetCurMission()
    {
        return m_curMission;
    }

    public void ResetClearMission(string mapCode)
    {
        var mapData = CSingleton<_2048MapManager>.Instance.GetMapInfoData(mapCode);

        if (mapData == null)
            return;

        PlayerPrefs.SetInt(STR_MISSION_SAVE + mapCode, 0);
    }

    public bool GM_Command_SetClearMission(string mapCode, int missionIndex)
    {
        _2048_MAP_INFO mapData = CSingleton<_2048MapManager>.Instance.GetMapInfoData(mapCode);
        if (mapData == null)
            return false;

        _2048MISSION_INFO data = CSingleton<_2048QuestManager>.Instance.GetMissionData(mapData.Map_Code, missionIndex);
        if (data == null)
            return false;

        // Stores the index directly, so SetCanPlayHighstMission is not rerun here.
        PlayerPrefs.SetInt(STR_MISSION_SAVE + mapCode, missionIndex);
        return true;
    }

    public bool IsClearMission(_2048MISSION_INFO data)
    {
        if (data == null)
            return false;

        int iMission = PlayerPrefs.GetInt(STR_MISSION_SAVE + data.Map_Code);
        // Clearing a later mission means this check also passes for every lower index.
        if (iMission >= data.Index)
            return true;

        return false;
    }

    public void SetClearMission(string mapCode)
    {
        _2048MISSION_INFO curMission = GetCurMission();

        int iClearMoveCount = GetClearMoveCount(curMission);
        // Saves the move count when none is stored (0) or the new count is lower; for example,
        // stored 40 and now 35 saves 35.
        if (iClearMoveCount == 0 || iClearMoveCount > CSingleton<_2048GridManager>.Instance.m_moveCount)
        {
            PlayerPrefs.SetInt(GetClearMoveCount_SaveString(curMission), CSingleton<_2048GridManager>.Instance.m_moveCount);
        }

        if (curMission == null || curMission.Map_Code != mapCode)
            return;

        int iMission = PlayerPrefs.GetInt(STR_MISSION_SAVE + curMission.Map_Code);
        // Replaying a mission that is already cleared stops here, so saved progress never moves
        // backwards.
        if (iMission >= curMission.Index)
            return;

        PlayerPrefs.SetInt(STR_MISSION_SAVE + curMission.Map_Code, curMission.Index);

        SetCanPlayHighstMission(curMission.Map_Code);

        // Sends BitIndex + 1 as a leaderboard score for a newly cleared mission.
        CSingleton<GooglePlayStoreManager>.Instance.SendBoardScore("YOUR_LEADERBOARD_ID", (curMission.BitIndex + 1));
    }                 

    public void SetMission(string mapCode, int missionIndex)           
    {       
        if (!m_listMissionData.ContainsKey(mapCode, missionIndex))
            return;

        _2048MISSION_INFO data = GetMissionData(mapCode, missionIndex);
        SetMission(data);
    }

    public void SetMission(_2048MISSION_INFO data)
    {
        if (data == null)
            return;

        
        // Also stores the index with the user and updates the play dialog if it is open.
        m_curMission = data;
        CSingleton<_2048User>.Instance.SaveMissionIndex(data.Index);
        PlayBaseDlg dlg = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE.PLAY_BASE_DLG) as PlayBaseDlg;
        if (dlg != null)
            dlg.SetMission(data);
    }

    public void CheckQeustClear()
    {
        string strCode = CSingleton<_2048GridManager>.Instance.m_mapInfo.Map_Code;
        CheckMissionClear(strCode);
    }

    private void CheckMissionClear(string Map_Code)
    {
        if (m_curMission == null || m_curMission.Map_Code != Map_Code)
            return;

        if (!m_listMissionData.ContainsKey(Map_Code, m_curMission.Index))
            return;

 

        // The statistics map each tile value to the grid's count for it, and every condition needs
        // at least its Count; for example, condition (8, 2) fails against {8: 1}.
        Dictionary<int, int> num2048Statistics = CSingleton<_2048GridManager>.Instance.m_2048NumStatistics;
        _2048MISSION_INFO curMission = CSingleton<_2048QuestManager>.Instance.GetCurMission();
        if (curMission == null)
            return;

        bool isClear = true;
        for (int i = 0; i < curMission.m_listClearCondition.Count; ++i)
        {
            if (!num2048Statistics.ContainsKey(curMission.m_listClearCondition[i]._2048Num))
            {
                isClear = false;
                break;
            }

            if (num2048Statistics[curMission.m_listClearCondition[i]._2048Num] < curMission.m_listClearCondition[i].Count)
            {
                isClear = false;
                break;
            }
        }

        if (isClear)
        {
            SetClearMission(Map_Code);
            // Rewards are doubled once the ADS_REMOVE event has been recorded.
            if (CSingleton<_2048EventManager>.Instance.IsEndEvent(eEVENT_TYPE.ADS_REMOVE))
            {
                CSingleton<_2048User>.Instance.m_money.Add(curMission.Clear_Reward_Gold * 2);
                CSingleton<_2048User>.Instance.AddExp(curMission.Clear_Reward_Exp * 2);
            }
            else
            {
                CSingleton<_2048User>.Instance.m_money.Add(curMission.Clear_Reward_Gold);
                CSingleton<_2048User>.Instance.AddExp(curMission.Clear_Reward_Exp);
            }

            // Stops play before the clear effect and the combo results are shown.
            CSingleton<_2048GridManager>.Instance.m_isStart = false;
            
            var missionEffectDlg = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048MISSION_CLEAR_EFFECT_DLG) as _2048MissionClearEffectDlg;
            if (missionEffectDlg != null)
                missionEffectDlg.SetInfo(true);

            CSingleton<_2048GridManager>.Instance.SetActivateComboResult();
        }

        // Refreshes the mission background whether or not the mission was cleared.
        PlayBaseDlg dlg = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE.PLAY_BASE_DLG) as PlayBaseDlg;
        if (dlg != null)
            dlg.SetMissionBackround();
    }

    public Dictionary<int, _2048MISSION_INFO> GetMissionList(string mapCode)
    {
        if (!m_listMissionData.ContainsKey(mapCode))
            return null;

        return m_listMissionData[mapCode];
    }

    public void AddMissionData(_2048MISSION_INFO data)
    {
        m_listMissionData.Add(data.Map_Code, data.Index, data);
    }

    public _2048MISSION_INFO GetMissionData(string mapCode, int num)
    {
        if (!m_listMissionData.ContainsKey(mapCode, num))
            return null;

        return m_listMissionData[mapCode, num];
    }

    public _2048MISSION_INFO GetLastMissionData(string mapCode)
    {
        if (!m_listMissionData.ContainsKey(mapCode))
            return null;

        _2048MISSION_INFO data = null;
        // Returns whichever mission the map's inner dictionary enumerates last, or null for an
        // unknown map.
        foreach (_2048MISSION_INFO mission in m_listMissionData[mapCode].Values)
        {
            data = mission;
        }

        return data;
    }
}
