/*
 * Singleton that keeps the player's persisted progress and derives rank from it. Experience and
 * current-stage population are stored as strings in PlayerPrefs. Level comes from a level table
 * indexed by level, and title level comes from total population measured against title thresholds.
 * Currencies, hearts, combos and counters are PlayerPrefsSave wrappers whose static change
 * callbacks refresh bound UI objects. Their changeKey argument selects one entry, or every entry
 * when it is negative. Initialize must run once the level table holds rows, because Load indexes
 * it directly. Load then recomputes level and title without rewards and restores hearts from the
 * time elapsed since they were last short. AddExp and total-population changes advance level and
 * title and grant the reward of the last row reached.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class _2048User : CSingleton<_2048User>
{
    /// <summary>
    /// Level-table row for m_level; OnChangeHeart and the heart recovery in Load read its
    /// MaxHeartCount, so both depend on Load having set it.
    /// </summary>
    _2048LEVEL_EXP m_curLevel_Exp;
    /// <summary>
    /// Row whose Exp is the threshold for the next level; when the table has no higher row,
    /// SetLevel leaves it unchanged.
    /// </summary>
    _2048LEVEL_EXP m_nextLevel_Exp;

    /// <summary>
    /// Level table keyed by each row's Level; Dictionary.Add in AddLevelExp throws on a repeated
    /// level.
    /// </summary>
    Dictionary<int, _2048LEVEL_EXP> m_listLevelExpData = new Dictionary<int, _2048LEVEL_EXP>();

    /// <summary>
    /// Persisted as a decimal string under STR_SAVE_EXP, since PlayerPrefs has no long setter.
    /// </summary>
    public long m_exp; const string STR_SAVE_EXP = "2048Exp";
    /// <summary>
    /// Points earned in the current stage, persisted as a string like m_exp.
    /// </summary>
    long m_curStagePopulation; const string STR_SAVE_CURSTAGE_POPULATION = "2048CurStagePopulatioin";
    /// <summary>
    /// Starts at the int default 0, which SetTitleInfo treats as first-time setup and grants no
    /// rewards; Reset sets it to 1.
    /// </summary>
    int m_titleLevel;


    /// <summary>
    /// Initialize also attaches MoneyBeforeCheckChangeValueDelegate, which reports money gains to
    /// challenges.
    /// </summary>
    public PlayerPrefsSaveLong m_money = new PlayerPrefsSaveLong("2048Money", OnChangeMoney);
    public PlayerPrefsSaveLong m_gem = new PlayerPrefsSaveLong("2048Gem", OnChangeGem);
    public PlayerPrefsSaveLong m_heart = new PlayerPrefsSaveLong("2048Heart", OnChangeHeart);
    /// <summary>
    /// DateTime ticks marking when heart recovery started counting; 0 means hearts are full and no
    /// recovery is pending.
    /// </summary>
    public PlayerPrefsSaveLong m_heartLastTime = new PlayerPrefsSaveLong("2048HeartLastTime");
    /// <summary>
    /// Not persisted; Load rebuilds it from m_exp through SetLevel, starting from 1.
    /// </summary>
    public int m_level = 1;
    public PlayerPrefsSaveInt m_maxComboCount = new PlayerPrefsSaveInt("2048MaxComboCount");
    /// <summary>
    /// OnChangeComboCount also raises m_maxComboCount whenever this value exceeds it.
    /// </summary>
    public PlayerPrefsSaveInt m_comboCount = new PlayerPrefsSaveInt("2048ComboCount", OnChangeComboCount);
    public PlayerPrefsSaveLong m_totalPopulation = new PlayerPrefsSaveLong("2048TotalPopulatioin", OnChangeTotalPopulation);

    public PlayerPrefsSaveBase<int> m_moveCount = new PlayerPrefsSaveBase<int>("_2048MoveCount", OnChangeMoveCount);

    public PlayerPrefsSaveBase<string> m_curPlayMapCode = new PlayerPrefsSaveBase<string>("_2048MAP_CODE");
    public PlayerPrefsSaveBase<int> m_airportTurn = new PlayerPrefsSaveBase<int>("_2048Airport");
    public PlayerPrefsSaveFloat m_playTime = new PlayerPrefsSaveFloat("_2048PlayTime", null, false);

    public PlayerPrefsSaveLong m_comboBonusGold = new PlayerPrefsSaveLong("_2048ComboBonus_Gold", ChangeBonusGold);
    public PlayerPrefsSaveLong m_comboBonusGem = new PlayerPrefsSaveLong("_2048ComboBonus_Gem", ChangeBonusGem);

    public PlayerPrefsSaveInt m_lastPlayMapIndex = new PlayerPrefsSaveInt("_2048LastPlayMapIndex", null, false);

    public PlayerPrefsBitSave m_starReward = new PlayerPrefsBitSave("_2048StarReward");

    public PlayerPrefsSaveBase<int> m_curSpaceShip = new PlayerPrefsSaveBase<int>("_2048CurSpaceShip", OnChangeCurSpaceShip);

    /// 
    /// os Local TimeTick
    /// 
    public PlayerPrefsSaveBase<string> m_lastNoChargeGachaTime = new PlayerPrefsSaveBase<string>("LastNoChargeGachaTime");

    /// <summary>
    /// Private, so code outside the class cannot construct it.
    /// </summary>
    private _2048User()
    {
    }

    /// <summary>
    /// Returns true on every path.
    /// </summary>
    public bool Initialize()
    {
        // The new object is discarded, so only its construction matters. Load below indexes the
        // level table at m_level, so the table needs a row for that level by then.
        new Table_2048LEVEL_EXP();

        // Load runs before the money check delegate is attached; every later money change passes
        // through that check.
        Load();

        m_money.m_beforeCheckChangeValue = MoneyBeforeCheckChangeValueDelegate;
        return true;
    }

    /// <summary>
    /// Clears persisted progress, then rebuilds the derived state. ResetLevel must come before
    /// Load. With m_level 1, the next row at level 2 and exp 0, SetLevel in Load sees exp below the
    /// level-2 threshold and returns at once. Load then recomputes titles, events and hearts from
    /// the cleared values.
    /// </summary>
    public void Reset()
    {
        m_exp = 0;
        m_titleLevel = 1;
        // Stored as a string to match how Load reads the long back.
        PlayerPrefs.SetString(STR_SAVE_EXP, 0.ToString());
        m_totalPopulation.Reset();
        PlayerPrefs.SetString(STR_SAVE_CURSTAGE_POPULATION, 0.ToString());
        m_money.Reset();
        m_gem.Reset();
        // Rewrites the key cleared just above and refreshes the play dialog's stage population.
        SetCurStagePopulation(0);
        m_airportTurn.Set(0);

        SaveMissionIndex(0);
        m_curPlayMapCode.Set(string.Empty);

        SaveItemCount(eSAVE_ITEM.EXP_BUFF_TURN, 0);
        SaveItemCount(eSAVE_ITEM.GOLD_EXP_BUFF_TURN, 0);
        m_moveCount.Set(0);

        // SaveLastBuyMap also sends a cohort value, and when a map row exists for index 0 it also
        // sends analytics and challenge updates.
        SaveLastBuyMap(0);

        SaveItemCount(eSAVE_ITEM.GOLD_EXP_BUFF_ITEM, 0);
        SaveItemCount(eSAVE_ITEM.UPGRADE_BUILDING_ITEM, 0);

        SetDailyAccessRewardDay(0);

        ResetLevel();
        CSingleton<_2048EventManager>.Instance.Reset();
        Load();
    }

    #region LoadData
    public void AddLevelExp(_2048LEVEL_EXP data)
    {
        m_listLevelExpData.Add(data.Level, data);
    }

    /// <summary>
    /// Returns null for a level that is not in the table; SetLevel and Load index the table
    /// directly and would throw instead.
    /// </summary>
    public _2048LEVEL_EXP GetLevelExpData(int level)
    {
        if (!m_listLevelExpData.ContainsKey(level))
        {
            return null;
        }

        return m_listLevelExpData[level];
    }
    #endregion //LoadData

    public _2048LEVEL_EXP GetCurLevelExpData()
    {
        return m_curLevel_Exp;
    }

    public _2048LEVEL_EXP GetNextLevelExpData()
    {
        return m_nextLevel_Exp;
    }

    /// <summary>
    /// Recomputes derived state from storage. It loads exp and stage population, levels up from the
    /// stored exp without rewards, and sets the title. It then loads events, refreshes the play
    /// dialog and credits hearts recovered while the game was closed.
    /// </summary>
    public void Load()
    {
        //exp 세팅
        SaveTool.PlayerPrefsGet(STR_SAVE_EXP, out m_exp);
        SaveTool.PlayerPrefsGet(STR_SAVE_CURSTAGE_POPULATION, out m_curStagePopulation);

        // GetDailyAccessRewardDay already caches the day when it is found; this assignment also
        // covers the not-found case.
        m_rewardedDailyAccessDay = GetDailyAccessRewardDay();

        //level 세팅 : exp에 따른 계산
        m_curLevel_Exp = m_listLevelExpData[m_level];
        // isLoad true skips the level-up dialog, rewards, challenge updates and heart refill.
        // Level text and leaderboard scores still update when the level changes.
        SetLevel(true);
        SetTitleInfo();
        CSingleton<_2048EventManager>.Instance.Load();

        PlayBaseDlg findDlg = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE.PLAY_BASE_DLG) as PlayBaseDlg;
        if (findDlg != null)
        {
            findDlg.Load();
        }

        // Example: with GET_HEART_TIME_PER_SEC 300 and 1000 s elapsed, 3 hearts are due. The
        // stored time moves forward by 900 s, so the 100 s left over count toward the next heart.
        // With 3000 s elapsed and MaxHeartCount 5, 10 hearts are due, the count is capped to 5,
        // and the time moves forward by 1500 s.
        if (m_heartLastTime.Get() != 0)
        {
            DateTime lastTime = new DateTime(m_heartLastTime.Get());

            TimeSpan lastLogoutSpan = DateTime.Now - lastTime;

            long heartRecovery = (long)(lastLogoutSpan.TotalSeconds / CSingleton<_2048HeartManager>.Instance.GET_HEART_TIME_PER_SEC);
            if (heartRecovery > 0)
            {
                if(heartRecovery > m_curLevel_Exp.MaxHeartCount)
                {
                    heartRecovery = m_curLevel_Exp.MaxHeartCount;
                }
                // The time is stored before the hearts are added. If that Add runs OnChangeHeart,
                // its reset to 0 on a full count is the last write and is kept.
                m_heartLastTime.Set(lastTime.AddSeconds(heartRecovery * CSingleton<_2048HeartManager>.Instance.GET_HEART_TIME_PER_SEC).Ticks);
                CSingleton<_2048User>.Instance.m_heart.Add(heartRecovery);
            }
        }
    }

    /// <summary>
    /// Requires a level-2 row, or the indexer throws. Setting the next row lets SetLevel's early
    /// check compare exp against the level-2 threshold.
    /// </summary>
    public void ResetLevel()
    {
        m_nextLevel_Exp = m_listLevelExpData[2];
        m_level = 1;
    }

    /// <summary>
    /// Advances m_level while m_exp reaches the next row's Exp; it never lowers the level. Example:
    /// level-2 Exp 100, level-3 Exp 250, level-4 Exp 500, m_level 1, exp 260. The level rises to 2,
    /// then to 3, and stops because 260 &lt; 500. The reward row is only the last one reached,
    /// level 3, so the level-2 reward is not granted.
    /// </summary>
    public void SetLevel(bool isLoad)
    {
        // Fast path: with a known next threshold that exp has not reached, nothing can change.
        if (m_nextLevel_Exp != null && m_exp < m_nextLevel_Exp.Exp)
        {
            return;
        }

        int curLevel = m_level;
        _2048LEVEL_EXP rewardLevelExp = null;
        while (true)
        {
            // Indexes directly, so a missing row for m_level throws KeyNotFoundException.
            m_curLevel_Exp = m_listLevelExpData[m_level];
            // Top of the table: the level stays and m_nextLevel_Exp keeps its previous row.
            if (!m_listLevelExpData.ContainsKey(m_level + 1))
            {
                break;
            }

            m_nextLevel_Exp = m_listLevelExpData[m_level + 1];

            if (m_exp < m_nextLevel_Exp.Exp)
            {
                break;
            }

            // Keys equal each row's Level through AddLevelExp, so this is m_level + 1.
            m_level = m_nextLevel_Exp.Level;
            rewardLevelExp = m_nextLevel_Exp;
        }

        //레벨업 체크
        if (curLevel != m_level)
        {
            //레벨 텍스트 변경
            PlayBaseDlg findDlg = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE.PLAY_BASE_DLG) as PlayBaseDlg;
            if (findDlg != null)
            {
                findDlg.SetExp();
            }

            // Rewards, the dialog, challenges and the heart refill happen only for live gains, not
            // when restoring from storage.
            if (isLoad == false)
            {
                _2048LevelUpDlg dlg = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048LEVELUP_DLG) as _2048LevelUpDlg;
                if (dlg != null && rewardLevelExp != null)
                {
                    dlg.SetData(rewardLevelExp);
                }

                if (rewardLevelExp != null)
                {
                    if (rewardLevelExp.RewardGold > 0)
                    {
                        m_money.Add(rewardLevelExp.RewardGold);
                    }
                    if (rewardLevelExp.RewardGem > 0)
                    {
                        m_gem.Add(rewardLevelExp.RewardGem);
                    }
                    if (rewardLevelExp.Reward_Bomb > 0)
                    {
                        AddItemCount(eSAVE_ITEM.BOMB_ITEM, rewardLevelExp.Reward_Bomb);
                    }
                    if (rewardLevelExp.Reward_Auto > 0)
                    {
                        AddItemCount(eSAVE_ITEM.AUTO_PLAY_SKILL_ITEM, rewardLevelExp.Reward_Auto);
                    }
                    if (rewardLevelExp.Reward_UpgradeBuilding > 0)
                    {
                        AddItemCount(eSAVE_ITEM.UPGRADE_BUILDING_ITEM, rewardLevelExp.Reward_UpgradeBuilding);
                    }
                    if (rewardLevelExp.Reward_CoinBuff > 0)
                    {
                        AddItemCount(eSAVE_ITEM.GOLD_EXP_BUFF_ITEM, rewardLevelExp.Reward_CoinBuff);
                    }
                }

                // The new level is written under slot 1 before CheckOneChallenge runs, so the
                // check sees it.
                CSingleton<_2048ChallengeManager>.Instance.m_oneChallangeCurCount.Set(1, m_level);
                CSingleton<_2048ChallengeManager>.Instance.CheckOneChallenge(eCHALLENGE_TYPE.LEVEL_UP, 0);

                // Refills hearts up to the new level's MaxHeartCount but never lowers a larger
                // count.
                if(CSingleton<_2048User>.Instance.m_heart.Get() < m_curLevel_Exp.MaxHeartCount)
                {
                    CSingleton<_2048User>.Instance.m_heart.Set(m_curLevel_Exp.MaxHeartCount);
                }
            }

            // Sent on every level change at 10 or above, including changes during Load.
            if (m_level >= 10)
            {
                CSingleton<_2048EventManager>.Instance.SendGoogleBoard(eEVENT_TYPE.GOOGLE_BOARD_LEVEL10);
            }
            //google play game service 리더보드
            CSingleton<GooglePlayStoreManager>.Instance.SendBoardScore("YOUR_LEVEL_LEADERBOARD_ID", m_level);
        }
    }

    #region Money
    /// <summary>
    /// With a negative changeKey every bound UILabel is updated; otherwise only the entry at that
    /// key is updated, and list[changeKey] throws if the key is absent. Entries of other types are
    /// ignored.
    /// </summary>
    public static void OnChangeMoney(long money, Dictionary<int, object> list, int changeKey)
    {
        if (changeKey < 0)
        {
            foreach (var obj in list.Values)
            {
                UILabel text = obj as UILabel;
                if (text != null)
                {
                    text.text = StringTool.GetCommaNum(money);
                }
            }
        }
        else
        {
            UILabel text = list[changeKey] as UILabel;
            if (text != null)
            {
                text.text = StringTool.GetCommaNum(money);
            }
        }
    }

    /// <summary>
    /// Always returns true, so it never blocks a change. Only gains reach the challenges: 100 to
    /// 150 reports 50, and a drop or no change reports nothing.
    /// </summary>
    public static bool MoneyBeforeCheckChangeValueDelegate(long OrigineValue, long Result)
    {
        //GOLD 획득 체크
        if (Result <= OrigineValue)
        {
            return true;
        }

        if (CSingleton<_2048User>.Instance == null)
        {
            return true;
        }

        CSingleton<_2048ChallengeManager>.Instance.CheckRepeatChallenge(eCHALLENGE_TYPE.GET_COIN, Result - OrigineValue);
        CSingleton<_2048ChallengeManager>.Instance.CheckOneChallenge(eCHALLENGE_TYPE.GET_COIN, Result - OrigineValue);

        return true;
    }
    #endregion

    #region Gem
    public static void OnChangeGem(long gem, Dictionary<int, object> list, int changeKey)
    {
        // Unlike the money callback, this flushes PlayerPrefs to disk on every gem change.
        PlayerPrefs.Save();

        if (changeKey < 0)
        {
            foreach (var obj in list.Values)
            {
                UILabel text = obj as UILabel;
                if (text != null)
                {
                    text.text = StringTool.GetCommaNum(gem);
                }
            }
        }
        else
        {
            UILabel text = list[changeKey] as UILabel;
            if (text != null)
            {
                text.text = StringTool.GetCommaNum(gem);
            }
        }
    }
    #endregion

    #region Heart
    /// <summary>
    /// Shows hearts as "value / max" and drives the recovery timer. It returns early until Load has
    /// set the level row. Example with MaxHeartCount 5: 5 stores time 0. A value of 4 starts the
    /// timer now when it was 0, and otherwise leaves it running from its earlier start.
    /// </summary>
    public static void OnChangeHeart(long value, Dictionary<int, object> list, int changeKey)
    {
        PlayerPrefs.Save();

        if(CSingleton<_2048User>.Instance == null 
            || CSingleton<_2048User>.Instance.m_curLevel_Exp == null)
        {
            return;
        }

        if (changeKey < 0)
        {
            foreach (var obj in list.Values)
            {
                UILabel text = obj as UILabel;
                if (text != null)
                {
                    
                    // For example, 3 hearts with a maximum of 5 shows "3 / 5".
                    text.text = string.Format("{0} / {1}", value, CSingleton<_2048User>.Instance.m_curLevel_Exp.MaxHeartCount);
                }
            }
        }
        else
        {
            UILabel text = list[changeKey] as UILabel;
            if (text != null)
            {
                text.text = string.Format("{0} / {1}", value, CSingleton<_2048User>.Instance.m_curLevel_Exp.MaxHeartCount);
            }
        }

        //완료 했을경우, 시간 0 => 채울시간임...
        if (CSingleton<_2048User>.Instance != null
            && value >= CSingleton<_2048User>.Instance.m_curLevel_Exp.MaxHeartCount)
        {
            CSingleton<_2048User>.Instance.m_heartLastTime.Set(0);
        }
        else if (CSingleton<_2048User>.Instance.m_heartLastTime.Get() == 0)
        {
            CSingleton<_2048User>.Instance.m_heartLastTime.Set(DateTime.Now.Ticks);
        }
    }
    #endregion //Heart


    #region Exp
    public int GetLevel()
    {
        return m_level;
    }

    public long GetExp()
    {
        return m_exp;
    }

    /// <summary>
    /// Returns 0 when there is no next row.
    /// </summary>
    public long GetMexExp()
    {
        return m_nextLevel_Exp == null ? 0 : m_nextLevel_Exp.Exp;
    }

    /// <summary>
    /// Negative amounts are accepted while the total stays at or above 0. A call that would go
    /// below 0 returns false and changes nothing. Levels are not lowered, because SetLevel only
    /// advances.
    /// </summary>
    public bool AddExp(long exp)
    {
        if (m_exp + exp < 0)
        {
            return false;
        }

        m_exp += exp;
        PlayerPrefs.SetString(STR_SAVE_EXP, m_exp.ToString());

        // SetLevel already refreshes the dialog's exp on a level change, so the refresh below runs
        // again for that case.
        SetLevel(false);
        //exp 레벨로 자동화
        PlayBaseDlg findDlg = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE.PLAY_BASE_DLG) as PlayBaseDlg;
        if (findDlg != null)
        {
            findDlg.SetExp();
        }

        return true;
    }
    #endregion //Exp

    #region ComboCount
    /// <summary>
    /// Refreshes the play dialog's combo display and records a new maximum combo when the count
    /// exceeds the stored one.
    /// </summary>
    public static void OnChangeComboCount(int count, Dictionary<int, object> list, int changeKey)
    {
        PlayBaseDlg findDlg = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE.PLAY_BASE_DLG) as PlayBaseDlg;
        if (findDlg != null)
        {
            findDlg.SetCurComboCount(count);
            findDlg.SetCombo(count);
        }

        if(CSingleton<_2048User>.Instance != null)
        {
            if (CSingleton<_2048User>.Instance.m_maxComboCount.Get() < count)
            {
                CSingleton<_2048User>.Instance.m_maxComboCount.Set(count);
            }
        }
    }
    #endregion

    /// <summary>
    /// Recomputes the title first so the gauge target uses the current title level. The target is
    /// the next title's Population, or the current title's at the top, or 0 if neither exists.
    /// Example: title 3 with title 4 at 5000 draws the gauge as count out of 5000.
    /// </summary>
    public static void OnChangeTotalPopulation(long count, Dictionary<int, object> list, int changeKey)
    {
        if (CSingleton<_2048User>.Instance == null)
        {
            return;
        }

        CSingleton<_2048User>.Instance.SetTitleInfo();

        _2048TITLE_INFO titleInfo = CSingleton<_2048TitleManager>.Instance.GetTitleInfoData(CSingleton<_2048User>.Instance.m_titleLevel + 1);
        if (titleInfo == null)
        {
            titleInfo = CSingleton<_2048TitleManager>.Instance.GetTitleInfoData(CSingleton<_2048User>.Instance.m_titleLevel);
        }
        long max_curMission_Goal = 0;
        if (titleInfo != null)
        {
            max_curMission_Goal = titleInfo.Population;
        }

        if (changeKey < 0)
        {
            foreach (var obj in list.Values)
            {
                UILabel text = obj as UILabel;
                if (text != null)
                {
                    text.text = StringTool.GetCommaNum(count);
                }
                GaugeBarScript gauge = obj as GaugeBarScript;
                if (gauge != null)
                {
                    gauge.UpdateNum(count, max_curMission_Goal);
                }
            }
        }
        else
        {
            UILabel text = list[changeKey] as UILabel;
            if (text != null)
            {
                text.text = StringTool.GetCommaNum(count);
            }
            GaugeBarScript gauge = list[changeKey] as GaugeBarScript;
            if (gauge != null)
            {
                gauge.UpdateNum(count, max_curMission_Goal);
            }
        }


        // Sent on every change at or above 300000, not only when the value first crosses it.
        if (count >= 300000)
        {
            CSingleton<_2048EventManager>.Instance.SendGoogleBoard(eEVENT_TYPE.GOOGLE_BOARD_300THOUSAND_POPULATION);
        }

        //google play게임 리더보드
        CSingleton<GooglePlayStoreManager>.Instance.SendBoardScore("YOUR_POPULATION_LEADERBOARD_ID", count);
    }

    public long GetCurStagePopulation()
    {
        return m_curStagePopulation;
    }

    /// <summary>
    /// A change that would drop below 0 is ignored entirely rather than clamped: 10 plus -20 leaves
    /// 10.
    /// </summary>
    public void AddCurStagePopulation(long count)
    {
        if (m_curStagePopulation + count < 0)
        {
            return;
        }

        SetCurStagePopulation(m_curStagePopulation + count);
    }

    /// <summary>
    /// Persists as a string and refreshes the play dialog's stage display.
    /// </summary>
    public void SetCurStagePopulation(long count)
    {
        m_curStagePopulation = count;
        PlayerPrefs.SetString(STR_SAVE_CURSTAGE_POPULATION, count.ToString());

        PlayBaseDlg findDlg = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE.PLAY_BASE_DLG) as PlayBaseDlg;
        if (findDlg != null)
        {
            findDlg.SetCurStagePopulation();
        }
    }

    public int GetTitleLevel()
    {
        return m_titleLevel;
    }

    /// <summary>
    /// Climbs title levels while the next title's Population is at or below total population. bInit
    /// is set when the title level starts at 0 or below; it still refreshes the text but grants no
    /// rewards. Only the last title reached grants rewards, so titles skipped in one call give
    /// none.
    /// </summary>
    public void SetTitleInfo()
    {
        bool bInit = false;
        if (m_titleLevel <= 0)
        {
            bInit = true;
        }

        int oldTitleLevel = m_titleLevel;
        while (true)
        {
            _2048TITLE_INFO info = CSingleton<_2048TitleManager>.Instance.GetTitleInfoData(m_titleLevel + 1);
            // A missing next title or a threshold above the total stops the climb; an equal
            // threshold counts as reached.
            if (info == null || info.Population > m_totalPopulation.Get())
            {
                break;
            }

            m_titleLevel = info.Level;
        }


        if (oldTitleLevel == m_titleLevel)
        {
            return;
        }

        PlayBaseDlg findDlg = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE.PLAY_BASE_DLG) as PlayBaseDlg;
        if (findDlg != null)
        {
            findDlg.SetTitleText();
        }

        //보상
        if (bInit == true)
        {
            //게임 로딩시엔 이펙트 안띄움
            return;
        }

        _2048TITLE_INFO rewardInfo = CSingleton<_2048TitleManager>.Instance.GetTitleInfoData(m_titleLevel);
        if (rewardInfo == null)
        {
            return;
        }

        //보상 추가
        if (rewardInfo.RewardGold > 0)
        {
            m_money.Add(rewardInfo.RewardGold);
        }
        if (rewardInfo.RewardGem > 0)
        {
            m_gem.Add(rewardInfo.RewardGem);
        }
        if (rewardInfo.Reward_Bomb > 0)
        {
            AddItemCount(eSAVE_ITEM.BOMB_ITEM, rewardInfo.Reward_Bomb);
        }
        if (rewardInfo.Reward_Auto > 0)
        {
            AddItemCount(eSAVE_ITEM.AUTO_PLAY_SKILL_ITEM, rewardInfo.Reward_Auto);
        }
        if (rewardInfo.Reward_UpgradeBuilding > 0)
        {
            AddItemCount(eSAVE_ITEM.UPGRADE_BUILDING_ITEM, rewardInfo.Reward_UpgradeBuilding);
        }
        if (rewardInfo.Reward_ExpGoldBuff > 0)
        {
            AddItemCount(eSAVE_ITEM.GOLD_EXP_BUFF_ITEM, rewardInfo.Reward_ExpGoldBuff);
        }
        if (rewardInfo.Reward_Spaceship != string.Empty)
        {
            _2048SPACESHIP_INFO spinfo = CSingleton<_2048TitleManager>.Instance.GetSpaceShipData(rewardInfo.Reward_Spaceship);
            if (spinfo != null)
            {
                // Each spaceship's count is raised by one per reward, up to a cap of 6.
                if (CSingleton<_2048TitleManager>.Instance.m_listGotSpaceShip.Get(spinfo.Index) < 6)
                {
                    CSingleton<_2048TitleManager>.Instance.m_listGotSpaceShip.Set(spinfo.Index, CSingleton<_2048TitleManager>.Instance.m_listGotSpaceShip.Get(spinfo.Index) + 1);
                }
            }
        }

        _2048PlayerTitleGetDlg dlg = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048PLAYER_TITLE_GET_DLG) as _2048PlayerTitleGetDlg;
        if (dlg != null)
        {
            dlg.SetTitleText(rewardInfo);
        }

        ////버프 스킬 갱신
        CSingleton<SkillManager2>.Instance.SetBuffSkill();
    }


    #region MoveCount
    /// <summary>
    /// Updates bound labels with the value; _2048StarPoint entries are refreshed without being
    /// passed the value. A negative index updates all entries.
    /// </summary>
    public static void OnChangeMoveCount(int value, Dictionary<int, object> listObj, int changedObjectListIndex)
    {
        if (changedObjectListIndex < 0)
        {
            foreach (var obj in listObj.Values)
            {
                UILabel text = obj as UILabel;
                if (text != null)
                {
                    text.text = StringTool.GetCommaNum(value);
                }

                _2048StarPoint star = obj as _2048StarPoint;
                if (star != null)
                {
                    star.SetCount();
                }
            }
        }
        else
        {
            UILabel text = listObj[changedObjectListIndex] as UILabel;
            if (text != null)
            {
                text.text = StringTool.GetCommaNum(value);
            }

            _2048StarPoint star = listObj[changedObjectListIndex] as _2048StarPoint;
            if (star != null)
            {
                star.SetCount();
            }
        }
    }
    #endregion

    #region MISSION
    const string STR_SAVE_MISSION = "_2048MISSION";
    public int GetMissionIndex()
    {
        // PlayerPrefs.GetInt returns 0 when the key is absent.
        return PlayerPrefs.GetInt(STR_SAVE_MISSION);
    }

    public void SaveMissionIndex(int index)
    {
        PlayerPrefs.SetInt(STR_SAVE_MISSION, index);
    }
    #endregion

    #region MAP_BUY
    const string STR_SAVE_LAST_BUYMAP = "_2048LastBuyMap";
    public int GetLastBuyMap()
    {
        return PlayerPrefs.GetInt(STR_SAVE_LAST_BUYMAP);
    }

    /// <summary>
    /// Stores the index, then sends a cohort value. Analytics, the challenge update and the sweets
    /// event run only when a map row exists for the index.
    /// </summary>
    public void SaveLastBuyMap(int Map_Idx)
    {
        PlayerPrefs.SetInt(STR_SAVE_LAST_BUYMAP, Map_Idx);
        // The cohort value sent is the key string, not the map index.
        CSingleton<IgaworkManager>.Instance.Cohort(IgaworkManager.eCOHORT.Cohort1, STR_SAVE_LAST_BUYMAP);


        _2048_MAP_INFO findData = CSingleton<_2048MapManager>.Instance.GetMapInfoData(Map_Idx);
        if (findData == null)
        {
            return;
        }
        Analytics.CustomEvent("BuyMap", new Dictionary<string, object>
        {
            {"MapCode" ,findData.Map_Code},
        });

        // The map index is written under slot 2 before CheckOneChallenge runs, so the check sees
        // it.
        CSingleton<_2048ChallengeManager>.Instance.m_oneChallangeCurCount.Set(2, findData.Map_IDX);
        CSingleton<_2048ChallengeManager>.Instance.CheckOneChallenge(eCHALLENGE_TYPE.PLANET_OPEN, 0);


        if (findData.Map_Code == "sweets")
        {
            CSingleton<_2048EventManager>.Instance.SendGoogleBoard(eEVENT_TYPE.GOOGLE_BOARD_OPEN_PARTY_TIME);
        }
    }
    #endregion

    #region Item
    /// <summary>
    /// Read-add-write with no lower bound, so a negative count can take the stored total below 0.
    /// </summary>
    public void AddItemCount(eSAVE_ITEM eType, int count)
    {
        SaveItemCount(eType, count + GetItemCount(eType));
    }

    public int GetItemCount(eSAVE_ITEM eType)
    {
        // The key is the enum member's name; a missing key reads as 0.
        return PlayerPrefs.GetInt(eType.ToString());
    }

    public void SaveItemCount(eSAVE_ITEM eType, int value)
    {
        PlayerPrefs.SetInt(eType.ToString(), value);
        // The two buff-turn counters are written without an immediate PlayerPrefs.Save, while
        // every other item flushes at once.
        if (eType != eSAVE_ITEM.GOLD_EXP_BUFF_TURN && eType != eSAVE_ITEM.EXP_BUFF_TURN)
        {
            PlayerPrefs.Save();
        }

        PlayBaseDlg findDlg = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE.PLAY_BASE_DLG) as PlayBaseDlg;
        if(findDlg != null)
        {
            // Only the listed item types refresh a skill button; any other type is saved without a
            // skill refresh.
            if(eType == eSAVE_ITEM.BOMB_ITEM)
            {
                findDlg.SetSkillState(e2048SKILL_TYPE.BOMB);
            }
            else if (eType == eSAVE_ITEM.AUTO_PLAY_SKILL_ITEM || eType == eSAVE_ITEM.AUTO_PLAY_SKILL_TURN)
            {
                findDlg.SetSkillState(e2048SKILL_TYPE.AUTO_PLAY);
            }
            else if (eType == eSAVE_ITEM.UPGRADE_BUILDING_ITEM || eType == eSAVE_ITEM.EXP_BUFF_TURN)
            {
                findDlg.SetSkillState(e2048SKILL_TYPE.EXP_BUFF);
            }
            else if (eType == eSAVE_ITEM.GOLD_EXP_BUFF_ITEM || eType == eSAVE_ITEM.GOLD_EXP_BUFF_TURN)
            {
                findDlg.SetSkillState(e2048SKILL_TYPE.GOLD_EXP_BUFF);
            }
        }

        _2048GambleDlg findGambleDlg = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE._2048GAMBLE_DLG) as _2048GambleDlg;
        if(findGambleDlg != null)
        {
            findGambleDlg.SetItemCount();
        }
    }
    #endregion //Item

    public void SetShopPopupStopDate()
    {
        // Local date as yyyyMMdd; IsShopPopupStopDate matches only while the same calendar day
        // lasts.
        string date = System.DateTime.Now.ToString("yyyyMMdd");
        PlayerPrefs.SetString(STR_SAVE_SHOP_POPUP_STOP_DATE, date);
    }

    public bool IsShopPopupStopDate()
    {
        string stopDate = PlayerPrefs.GetString(STR_SAVE_SHOP_POPUP_STOP_DATE);
        return stopDate == System.DateTime.Now.ToString("yyyyMMdd");
    }

    #region Condition
    const string STR_SAVE_SHOP_POPUP_STOP_DATE = "_2048ShopPopupStopDate";
    #endregion

    const string SAVE_LAST_OPEN_BLOCK = "_2048LastOpenBlock_";
    /// <summary>
    /// Keeps the highest value per map: with 512 stored, 256 is ignored and 1024 replaces it.
    /// </summary>
    public void SaveLastBlock(string mapCode, int _2048Num)
    {
        int last = GetLastBlock(mapCode);
        if( last >= _2048Num)
        {
            return;
        }
        PlayerPrefs.SetInt(SAVE_LAST_OPEN_BLOCK + mapCode, _2048Num);
    }
    public int GetLastBlock(string mapCode)
    {
        return PlayerPrefs.GetInt(SAVE_LAST_OPEN_BLOCK + mapCode);
    }

    #region Bonus
    /// <summary>
    /// Ignores list and changeKey and writes straight to the play dialog's combo bonus gold label.
    /// </summary>
    public static void ChangeBonusGold(long gold, Dictionary<int, object> list, int changeKey)
    {
        PlayBaseDlg findDlg = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE.PLAY_BASE_DLG) as PlayBaseDlg;
        if (findDlg != null)
        {
            findDlg.m_lbComboBonusGold.text = StringTool.GetCommaNum(gold);
        }
    }
    /// <summary>
    /// Like ChangeBonusGold, but writes to the gem label.
    /// </summary>
    public static void ChangeBonusGem(long gem, Dictionary<int, object> list, int changeKey)
    {
        PlayBaseDlg findDlg = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE.PLAY_BASE_DLG) as PlayBaseDlg;
        if (findDlg != null)
        {
            findDlg.m_lbComboBonusGem.text = StringTool.GetCommaNum(gem);
        }
    }
    #endregion //Bonus

    #region Daily Access Day
    /// <summary>
    /// Cached copy; Load and GetDailyAccessRewardDay refresh it.
    /// </summary>
    long m_rewardedDailyAccessDay;
    const string STR_LAST_REWARDED_DAILY_ACCESS = "2048LastRewardedAccessDay";
    /// <summary>
    /// Static, so it writes only PlayerPrefs and leaves the cached field stale until the next Load
    /// or GetDailyAccessRewardDay; Reset relies on its later Load.
    /// </summary>
    public static void SetDailyAccessRewardDay(int day)
    {
        PlayerPrefs.SetString(STR_LAST_REWARDED_DAILY_ACCESS, day.ToString());
    }

    /// <summary>
    /// On a false result it returns whatever PlayerPrefsGet wrote to the out value and leaves the
    /// cache untouched.
    /// </summary>
    public long GetDailyAccessRewardDay()
    {
        long value = 0;
        if(SaveTool.PlayerPrefsGet(STR_LAST_REWARDED_DAILY_ACCESS, out value))
        {
            m_rewardedDailyAccessDay = value;
            return m_rewardedDailyAccessDay;
        }

        return value;
    }
    #endregion

    public static void OnChangeCurSpaceShip(int index, Dictionary<int, object> list, int changeKey)
    {
        // Index 0 is shown as spaceship 1.
        if(index == 0)
        {
            index = 1;
        }

        _2048SPACESHIP_INFO info = CSingleton<_2048TitleManager>.Instance.GetSpaceShipData(index);
        // An index with no spaceship data leaves the bound UI unchanged.
        if (info == null)
        {
            return;
        }

        if (changeKey < 0)
        {
            foreach (var obj in list.Values)
            {
                _2048DlgUIValueSet valueSet = obj as _2048DlgUIValueSet;
                if (valueSet != null)
                {
                    valueSet.SetSpaceShip(info);
                }

                SpaceshipFrame frame = obj as SpaceshipFrame;
                if (frame != null)
                {
                    frame.Set(info);
                }
            }
        }
        else
        {
            _2048DlgUIValueSet valueSet = list[changeKey] as _2048DlgUIValueSet;
            if (valueSet != null)
            {
                valueSet.SetSpaceShip(info);
            }

            SpaceshipFrame frame = list[changeKey] as SpaceshipFrame;
            if (frame != null)
            {
                frame.Set(info);
            }
        }
    }
}
