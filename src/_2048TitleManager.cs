/*
 * Keeps title rows by level and spaceship rows in two maps, one by code and one by index, plus two
 * saved values: an owned count for each spaceship index and a total spaceship point. Initialize
 * creates the two table objects and then recomputes the total from the owned counts. A change to
 * an owned count runs ChangeValueDelegate, which may open an acquire or compose dialog and then
 * refreshes the buffs and the total. A change to the total runs SpaceshipPointChangeValueDelegate,
 * which rewrites the attached labels and sends the score to the Google Play leaderboard.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class _2048TitleManager : CSingleton<_2048TitleManager>
{
    /// <summary>
    /// Keyed by level. Dictionary.Add throws on a duplicate level, unlike the spaceship path, which
    /// logs the error and skips the row.
    /// </summary>
    Dictionary<int, _2048TITLE_INFO> m_listTitleInfo = new Dictionary<int, _2048TITLE_INFO>();

    /// <summary>
    /// This map and the next hold the same row objects. AddSpaceShipData inserts into both or into
    /// neither, so they stay in step.
    /// </summary>
    Dictionary<string, _2048SPACESHIP_INFO> m_listSpaceInfo_ByCode = new Dictionary<string, _2048SPACESHIP_INFO>();
    public Dictionary<int, _2048SPACESHIP_INFO> m_listSpaceInfo_ByIndex = new Dictionary<int, _2048SPACESHIP_INFO>();

    public PlayerPrefsSaveArray<int> m_listGotSpaceShip = new PlayerPrefsSaveArray<int>("_2048GotSpaceShipList", 100, ChangeValueDelegate);
    public PlayerPrefsSaveLong m_spaceshipPoint = new PlayerPrefsSaveLong("_2048SpaceshipPoint", SpaceshipPointChangeValueDelegate, true);

    private _2048TitleManager() { }

    public bool Initialize()
    {
        Table_2048TITLE_INFO tTable_2048TITLE_INFO = new Table_2048TITLE_INFO();
        Table_2048SPACESHIP_INFO tTable_2048SPACESHIP_INFO = new Table_2048SPACESHIP_INFO();

        // Runs after both tables are created, so the total covers every spaceship row added by
        // then.
        SetTotalSpaceShipPoint();

        return true;
    }

  

    public void AddTitleInfoData(_2048TITLE_INFO data)
    {
        m_listTitleInfo.Add(data.Level, data);
    }

    public Dictionary<int, _2048TITLE_INFO> GetTileList()
    {
        return m_listTitleInfo;
    }

    public _2048TITLE_INFO GetTitleInfoData(int level)
    {
        if (!m_listTitleInfo.ContainsKey(level))
            return null;
        return m_listTitleInfo[level];
    }

    public void AddSpaceShipData(_2048SPACESHIP_INFO info)
    {
        // Both keys are checked before either insert, so a row that clashes on either key leaves
        // both maps unchanged.
        if (m_listSpaceInfo_ByCode.ContainsKey(info.SpaceshipCode))
        {
            MessageManager.LogError("Err AddSpaceShipData Code : {0}", info.SpaceshipCode);
            return;
        }

        if (m_listSpaceInfo_ByIndex.ContainsKey(info.Index))
        {
            MessageManager.LogError("Err AddSpaceShipData Index : {0}", info.Index);
            return;
        }

        m_listSpaceInfo_ByCode.Add(info.SpaceshipCode, info);
        m_listSpaceInfo_ByIndex.Add(info.Index, info);
    }

    public _2048SPACESHIP_INFO GetSpaceShipData(string code)
    {
        if (!m_listSpaceInfo_ByCode.ContainsKey(code))
        {
            MessageManager.LogError("Err GetSpaceShipData Code : {0}", code);
            return null;
        }

        return m_listSpaceInfo_ByCode[code];
    }

    public _2048SPACESHIP_INFO GetSpaceShipData(int index)
    {
        if (!m_listSpaceInfo_ByIndex.ContainsKey(index))
        {
            MessageManager.LogError("Err GetSpaceShipData Code : {0}", index);
            return null;
        }

        return m_listSpaceInfo_ByIndex[index];
    }

    public void SetTotalSpaceShipPoint()
    {
        long TotalPoint = 0;
        foreach( _2048SPACESHIP_INFO temp in m_listSpaceInfo_ByCode.Values )
        {
            // Each row adds its point times the owned count: a point of 50 with 3 owned adds 150.
            TotalPoint += temp.SpaceShipPoint * m_listGotSpaceShip.Get(temp.Index);
        }

        m_spaceshipPoint.Set(TotalPoint);
    }

    public void SetBuffSkill()
    {
        foreach (_2048SPACESHIP_INFO temp in m_listSpaceInfo_ByIndex.Values)
        {
            int count = m_listGotSpaceShip.Get(temp.Index);

            // Spaceships with an owned count of zero or less add no buff. The count itself goes to
            // GetBuffValue, so more copies can change the value.
            if (count <= 0)
                continue;

            CSingleton<SkillManager2>.Instance.AddBuff(temp.eBuffType, temp.GetBuffValue(count));
        }
    }

    /// <summary>
    /// Skips the dialog when index is 1. A value of 1 opens the first-acquire dialog with a sound,
    /// a value above 1 opens the compose dialog, and zero or less opens none.
    /// </summary>
    static void ChangeValueDelegate(int index, int value, Dictionary<int, object> listObj, int changedObjectListIndex)
    {
        if (index != 1)
        {
            if (value == 1)
            {
                _2048SpaceShipGetDlg dlg = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048SPACESHIP_GET_DLG) as _2048SpaceShipGetDlg;
                if (dlg != null)
                    dlg.SetInfo(CSingleton<_2048TitleManager>.Instance.GetSpaceShipData(index));
                CSingleton<GameSoundManager>.Instance.PlaySound(eAUDIO_TYPE.SFX, "GACHA_GETSPACESHIP");
            }
            else if (value > 1)
            {
                _2048ComposeDlg dlg = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048COMPOSE_DLG) as _2048ComposeDlg;
                if (dlg != null)
                    dlg.SetInfo(CSingleton<_2048TitleManager>.Instance.GetSpaceShipData(index));
            }
        }

        // Runs for every change, dialog or not, so the buffs and the total always match the new
        // counts.
        CSingleton<SkillManager2>.Instance.SetBuffSkill();
        CSingleton<_2048TitleManager>.Instance.SetTotalSpaceShipPoint();
    }

    static void SpaceshipPointChangeValueDelegate(long value, Dictionary<int, object> listObj, int changedObjectListIndex)
    {
        // Only entries that are UILabels are updated; any other object in the list is ignored.
        foreach (object temp in listObj.Values)
        {
            if (temp is UILabel)
            {
                UILabel label = temp as UILabel;
                if( label != null )
                    label.text = CSingleton<TextManager>.Instance.GetText("Interface 159", "count", value);
            }
        }

        // 구글 - 스페이스쉽 포인트 리더보드 출력.
        CSingleton<GooglePlayStoreManager>.Instance.SendBoardScore("YOUR_LEADERBOARD_ID", value);
    }
}
