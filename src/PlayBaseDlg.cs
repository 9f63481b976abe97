/*
 * Drives the main in-game HUD. It refreshes level and exp, population, title, stage, background,
 * combo, mission, buff and notification displays from the user, map, grid and quest singletons,
 * and it routes button clicks to the dialog manager or the skill manager. Awake registers the
 * dialog, loads event data and runs Load, which can be called again to refresh everything at once.
 * Update polls a frame timer to run SetHeartTime, which draws the heart countdown and also grants
 * one heart each time a recovery interval passes. The buff buttons spend a stored item first;
 * otherwise they ask in a YES_NO box to pay gems, and the callback checks the gem cost again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class PlayBaseDlg : DlgBase
{
    public HelpTextBar m_HelpTextBar;
    public UILabel m_lbLevel;
    public UILabel m_lbPopulation;
    public UILabel m_lbCurStagePopulation;
    public GaugeBarScript m_expBar;
    public _2048StarPoint m_starPoint;
    public UILabel m_lbWorldName;
    public UISprite m_spWorldImg;
    public UISprite m_spCombo;
    public UILabel m_lbCombo;
    public MissionSubDlg m_missionSubDlg;
    public UISprite m_spTitleIcon;
    public UILabel m_lbTitle;
    public UILabel m_lbStageNum;
    public GameObject m_objHeartTime;
    public UILabel m_lbHeartTime;
    public GameObject m_objComboBonus;          // Active 표시를 On, Off 시킨다.
    public GameObject m_objComboBonusResult;
    public UISprite m_spComboCount;
    public UILabel m_lbComboBonusGem;
    public UILabel m_lbComboBonusGold;
    public GameObject m_goldBuffIcon;
    public GameObject m_expBuffIcon;
    public UISprite m_spBackground;
    public UITexture m_txBackground;
    public _2048UFO m_ufo;
    public UIButton m_btLevelUpPack;
    public UILabel m_lbComboGoldEffectText;
    public UILabel m_lbComboGemEffectText;
    public float m_fComboEffectTextShowTime = 1f;
    public GameObject m_objMailNoti;
    public GameObject m_objNoti;
    public GameObject m_objGoldEffectEndPoint;
    
    /// <summary>
    /// Filled in Awake from the UIPanel on this same object.
    /// </summary>
    [HideInInspector]
    public UIPanel m_panal;
    public List<_2048SkillButton> m_skillButton = new List<_2048SkillButton>();
    /// <summary>
    /// Hides the combo reward texts after a delay; Awake replaces the delay with
    /// m_fComboEffectTextShowTime, so the inspector value is the one used.
    /// </summary>
    FrameTimer m_comboEffectTextShowTime = new FrameTimer(1f);
    /// <summary>
    /// Polled in Update, so the heart logic runs on this timer's schedule rather than on every
    /// frame.
    /// </summary>
    public FrameTimer m_updateFrameTime = new FrameTimer(1f);

    void Awake()
    {
        InitDlgBase(eDLG_TYPE.PLAY_BASE_DLG, DLG_POSITION.MIDDLE);
        m_bBackKeyClose = false;
        // Event data is loaded before Load because SetLevelUpPackButton inside it queries the
        // event manager.
        CSingleton<_2048EventManager>.Instance.Load();
        m_panal = gameObject.GetComponent<UIPanel>();

        // Buff icons start hidden, so the first SetBuffEffectIcon(true) sees an inactive icon and
        // plays the "on" sound.
        m_goldBuffIcon.SetActive(false);
        m_expBuffIcon.SetActive(false);

        Load();

        m_lbComboGoldEffectText.gameObject.SetActive(false);
        m_comboEffectTextShowTime.SetDelayTime(m_fComboEffectTextShowTime);

        m_objComboBonusResult.SetActive(false);

        SetUIValue(CSingleton<_2048User>.Instance.m_moveCount, m_starPoint);
        SetUIValue(CSingleton<_2048User>.Instance.m_totalPopulation, m_lbPopulation);
        SetMailNoti();

        // Without internet access the UFO object is hidden.
        if (!PlatformManager.IsUseInternet())
        {
            m_ufo.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Refreshes every HUD section in one pass. SetCurComboCount(0) hides the combo bonus marker,
    /// and the mission panel gets the quest manager's current mission.
    /// </summary>
    public void Load()
    {
        LoadSkillButton();
        SetExp();
        SetCurStagePopulation();
        SetTitleText();
        SetStageNum();
        SetBackground();
        SetLevelUpPackButton();
        SetCombo(CSingleton<_2048User>.Instance.m_comboCount.Get());
        SetCurComboCount(0);
        SetMission(CSingleton<_2048QuestManager>.Instance.GetCurMission());
        SetChallengeNoti();
    }

    public void SetLevelUpPackButton()
    {
        // The level-up package button is visible exactly when IsEndEvent returns true for that
        // event type.
        m_btLevelUpPack.gameObject.SetActive(CSingleton<_2048EventManager>.Instance.IsEndEvent(eEVENT_TYPE.LEVELUP_PACKAGE));
    }

    /// <summary>
    /// OnClickOpenInven, OnClickProductionList, OnClickEventCodeDlg and OnClickQuest only open a
    /// dialog by its type through DlgManager.LoadDlg.
    /// </summary>
    public void OnClickOpenInven()
    {
        CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE.INVENTORY_DLG);
    }

    public void OnClickProductionList()
    {
        CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE.LEGEND_PRODUCT_LIST_DLG);
    }

    public void OnClickEventCodeDlg()
    {
        CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE.EVENT_CODE_DLG);
    }

    public void OnClickQuest()
    {
        CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE.QUEST_DLG);
    }

    public void SetExp()
    {
        int _nCurLev = CSingleton<_2048User>.Instance.GetLevel();       // 플레이어 레벨. 
        m_lbLevel.text = _nCurLev.ToString();                           // 호출 시점 문제로 CSingleton<_2048User>.Instance.m_level.Get(); 대신 사용함.
        _2048LEVEL_EXP currLevelInfo = CSingleton<_2048User>.Instance.GetCurLevelExpData();
        _2048LEVEL_EXP nextLevelInfo = CSingleton<_2048User>.Instance.GetNextLevelExpData();
        long nMaxExp = 0;

        if (currLevelInfo != null && nextLevelInfo != null)
        {
            // 다음 레벨까기 필요로 하는 경험치
            nMaxExp = nextLevelInfo.Exp - currLevelInfo.Exp;
        }

        // When currLevelInfo is missing, no level base is subtracted and nMaxExp stays at 0.
        // Example: total 1500 with the current level at 1000 and the next at 2000
        // shows 500 of 1000.
        long exp = CSingleton<_2048User>.Instance.GetExp() - (currLevelInfo != null ? currLevelInfo.Exp : 0);
        m_expBar.UpdateNum(exp, nMaxExp);                              // 경험치 갱신.
    }

    /// <summary>
    /// info is dereferenced without a check, so it must not be null. The mission index is appended
    /// to the localized world name with no separator.
    /// </summary>
    public void SetWorld(_2048_MAP_INFO info, _2048MISSION_INFO mission)
    {
        if (m_lbWorldName != null)
        {
            m_lbWorldName.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, CSingleton<_2048MapManager>.Instance.GetMapTextKey(info.Map_Code));

            if(mission != null)
            {
                m_lbWorldName.text += mission.Index.ToString();
            }
        }

        if (m_spWorldImg != null)
        {
            GameTool.SetSprite(m_spWorldImg.gameObject, "Atlas/DreamAtlas", CSingleton<_2048MapManager>.Instance.GetWorldIcon(info.Map_Code));
        }
    }

    public void SetChallengeNoti()
    {
        bool bIsCanGetRewardRepeat = CSingleton<_2048ChallengeManager>.Instance.IsCanGetReward(eCHALLENGE_MODE.REPEAT);
        bool bIsCanGetRewardChallenge = CSingleton<_2048ChallengeManager>.Instance.IsCanGetReward(eCHALLENGE_MODE.ONE);
        // The badge shows when either the repeat mode or the single mode has a reward ready.
        bool bIsCanGetReward = bIsCanGetRewardRepeat || bIsCanGetRewardChallenge;
        m_objNoti.gameObject.SetActive(bIsCanGetReward);
    }

    /// <summary>
    /// The sprite changes only when combo data exists for this count; the label always shows the
    /// raw count.
    /// </summary>
    public void SetCombo(int count)
    {
        if (m_spCombo != null)
        {
            _2048COMBO_INFO data = CSingleton<_2048MapManager>.Instance.GetComboData(count);
            if (data != null)
            {
                GameTool.SetSprite(m_spCombo.gameObject, "Atlas/DreamAtlas", data.Combo_Image, true);
            }
        }

        if (m_lbCombo != null)
        {
            m_lbCombo.text = count.ToString();
        }
    }

    /// <summary>
    /// m_heartLastTime holds DateTime ticks; zero or less hides the timer and skips recovery
    /// entirely.
    /// </summary>
    public void SetHeartTime()
    {
        long time = CSingleton<_2048User>.Instance.m_heartLastTime.Get();

        if (time <= 0)
        {
            if (m_objHeartTime != null)
            {
                m_objHeartTime.SetActive(false);
            }
            return;
        }

        if (m_objHeartTime != null)
        {
            m_objHeartTime.SetActive(true);
        }

        // Example: a last time of 10:00:00 with a 300-second interval gives a target of 10:05:00.
        DateTime loginTime = new DateTime(time);
        // 총 시간에 회복시간을 더한다.
        loginTime = loginTime.AddSeconds(CSingleton<_2048HeartManager>.Instance.GET_HEART_TIME_PER_SEC);

        // 시간 단위로 += heart를 증가 시킨다.
        if (DateTime.Now > loginTime)
        {
            // 마지막 시간을 갱신시킨다.
            CSingleton<_2048User>.Instance.m_heartLastTime.Set(loginTime.Ticks);

            // 현재 레벨에 따라 Max 하트를 결정한다.
            _2048LEVEL_EXP levelData = CSingleton<_2048User>.Instance.GetCurLevelExpData();

            // 최대 하트 개수보다 낮으면 ++
            if (levelData.MaxHeartCount > CSingleton<_2048User>.Instance.m_heart.Get())
            {
                CSingleton<_2048User>.Instance.m_heart.Add(1);
            }
        }
        else
        {
            TimeSpan diff = loginTime - DateTime.Now;					// 지정된 시간
            // Minutes are the truncated total and the seconds are not padded: 125.5 seconds left
            // shows "2 : 5". On the tick that grants a heart this label keeps its previous text.
            m_lbHeartTime.text = string.Format("{0} : {1}", (int)diff.TotalMinutes, diff.Seconds);
        }
    }

    public void SetCurComboCount(int count)
    {
        // The combo bonus marker is visible only for a positive count.
        m_objComboBonus.SetActive(count > 0);
    }

    public void SetComboResult(bool isActive, int goldCnt, int GemCnt)
    {
		// Runs as a coroutine so that the result panel can stay up for half a second and then
		// switch back.
		StartCoroutine(setComboResult(isActive, goldCnt, GemCnt));
    }

    IEnumerator setComboResult(bool isActive, int goldCnt, int gemCnt)
    {
        // With isActive true this is a 0.5-second flash: the panel is shown, then hidden. Both
        // passes refresh the labels from the user's bonus totals.
        yield return StartCoroutine(setActiveComboResult(isActive));
        yield return new WaitForSeconds(0.5f);
        yield return StartCoroutine(setActiveComboResult(!isActive));
    }

    IEnumerator setActiveComboResult(bool isActive)
    {
        if (null == m_objComboBonusResult) yield break;

        // The result object must have at least two children, gem label first and gold label
        // second, because GetChild throws on a missing index.
        UILabel lbGem = m_objComboBonusResult.transform.GetChild(0).GetComponent<UILabel>();
        UILabel lbGold = m_objComboBonusResult.transform.GetChild(1).GetComponent<UILabel>();

        if (null != lbGem)
        {
            lbGem.text = CSingleton<_2048User>.Instance.m_comboBonusGem.Get().ToString();
        }

        if (null != lbGold)
        {
            lbGold.text = CSingleton<_2048User>.Instance.m_comboBonusGold.Get().ToString();
        }

        m_objComboBonusResult.SetActive(isActive);
    }

    public void SetCurStagePopulation()
    {
        m_lbCurStagePopulation.text = StringTool.GetCommaNum(CSingleton<_2048User>.Instance.GetCurStagePopulation());
    }

    public void SetTitleText()
    {
        int index = CSingleton<_2048User>.Instance.GetTitleLevel();
        _2048TITLE_INFO data = CSingleton<_2048TitleManager>.Instance.GetTitleInfoData(index);

        // Missing title data leaves the label as it was.
        if (data == null)
            return;

        if (m_lbTitle != null)
        {
            m_lbTitle.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, data.Title_TextKey);
        }
    }

    public void SetStageNum()
    {
        if (m_lbStageNum == null)
            return;

        // Both the grid's map info and its mission are required; map 3, mission 7 shows "3-7".
        if (CSingleton<_2048GridManager>.Instance.m_mapInfo == null || CSingleton<_2048GridManager>.Instance.m_mission == null)
            return;

        m_lbStageNum.text = string.Format("{0}-{1}", CSingleton<_2048GridManager>.Instance.m_mapInfo.Map_IDX, CSingleton<_2048GridManager>.Instance.m_mission.Index);
    }

    public void SetMission(_2048MISSION_INFO data)
    {
        m_missionSubDlg.SetMission(data);
    }

    public void SetMissionBackround()
    {
        m_missionSubDlg.SetMissionBackround();
    }

    /// <summary>
    /// Sounds play only on a real state change, detected by reading activeInHierarchy before
    /// SetActive, so repeated calls with the same state are silent. Types other than the two buffs
    /// are ignored.
    /// </summary>
    public void SetBuffEffectIcon(e2048SKILL_TYPE type, bool isActive)
    {
        if (type == e2048SKILL_TYPE.GOLD_EXP_BUFF)
        {
            if (isActive && m_goldBuffIcon.activeInHierarchy == false)
            {
                CSingleton<GameSoundManager>.Instance.PlaySound(eAUDIO_TYPE.SFX, "GOLD_BUFF");
            }
            else if (isActive == false && m_goldBuffIcon.activeInHierarchy == true)
            {
                CSingleton<GameSoundManager>.Instance.PlaySound(eAUDIO_TYPE.SFX, "GOLD_BUFF_OFF");
            }

            m_goldBuffIcon.SetActive(isActive);
        }
        else if (type == e2048SKILL_TYPE.EXP_BUFF)
        {
            if (isActive && m_expBuffIcon.activeInHierarchy == false)
            {
                CSingleton<GameSoundManager>.Instance.PlaySound(eAUDIO_TYPE.SFX, "EXP_BUFF");
            }
            else if (isActive == false && m_expBuffIcon.activeInHierarchy == true)
            {
                CSingleton<GameSoundManager>.Instance.PlaySound(eAUDIO_TYPE.SFX, "EXP_BUFF_OFF");
            }

            m_expBuffIcon.SetActive(isActive);
        }
    }


    public void SetUpgradeSkill()
    {
        // The upgrade skill is used with an argument of 1 only after IsCanUse passes.
        if (CSingleton<SkillManager2>.Instance.IsCanUse(e2048SKILL_TYPE.UPGRADE_BUILGIND) == false)
            return;

        CSingleton<SkillManager2>.Instance.Use(e2048SKILL_TYPE.UPGRADE_BUILGIND, 1);
    }

    public void LoadSkillButton()
    {
        for (int i = 0; i < m_skillButton.Count; ++i)
        {
            m_skillButton[i].SetInfo();
        }
    }

    /// <summary>
    /// Maps a skill type to a button slot: NONE 0, AUTO_PLAY 1, UPGRADE_BUILGIND 2, GOLD_EXP_BUFF
    /// 3. Any other type keeps the default 0. m_skillButton needs four entries for the gold buff
    /// case.
    /// </summary>
    public void SetSkillState(e2048SKILL_TYPE type)
    {
        int index = 0;

        if (type == e2048SKILL_TYPE.NONE)
        {
            index = 0;
        }
        else if (type == e2048SKILL_TYPE.AUTO_PLAY)
        {
            index = 1;
        }
        else if (type == e2048SKILL_TYPE.UPGRADE_BUILGIND)
        {
            index = 2;
        }
        else if (type == e2048SKILL_TYPE.GOLD_EXP_BUFF)
        {
            index = 3;
        }

        m_skillButton[index].SetState();
    }

    public void SetMailNoti()
    {
        if (m_objMailNoti == null)
            return;

        // The mail badge is shown while unread post exists.
        bool isExist = CSingleton<PostManager_ClientOnly>.Instance.IsExistNotReadPost();

        m_objMailNoti.SetActive(isExist);
    }

    public void SetBackground()
    {
        // Without map info on the grid manager the current background texture stays.
        if (CSingleton<_2048GridManager>.Instance.m_mapInfo == null)
            return;

        m_txBackground.mainTexture = ResourceLoad.LoadTexture2D(CSingleton<_2048GridManager>.Instance.m_mapInfo.BackGroundTexturePath);
    }

    /// <summary>
    /// Shows both reward texts, then arms the timer so that EventComboEffectTextTimeOut hides them
    /// once the delay has passed.
    /// </summary>
    public void ShowComboGoldEffectText(string goldText, string gemText)
    {
        m_lbComboGoldEffectText.gameObject.SetActive(true);
        m_lbComboGoldEffectText.text = goldText;

        m_lbComboGemEffectText.gameObject.SetActive(true);
        m_lbComboGemEffectText.text = gemText;

        m_comboEffectTextShowTime.SetEndTime();
        m_comboEffectTextShowTime.SetEvent(EventComboEffectTextTimeOut, null, false);
    }

    /// <summary>
    /// The argument is unused; the signature matches the timer's event callback.
    /// </summary>
    public void EventComboEffectTextTimeOut(object text)
    {
        m_lbComboGoldEffectText.gameObject.SetActive(false);
        m_lbComboGemEffectText.gameObject.SetActive(false);
    }

    public void Update()
    {
        if(m_updateFrameTime.IsEnd_SetNext())
            SetHeartTime();
    }

    public void OnClickUndoButton()
    {
        CSingleton<SkillManager2>.Instance.Use(e2048SKILL_TYPE.AUTO_PLAY, 1);
    }

    public void OnClickBomButton()
    {
        CSingleton<SkillManager2>.Instance.Use(e2048SKILL_TYPE.BOMB, 1);
    }

    public void OnClickExpBuff()
    {
        // If IsCanUse passes and items are in stock, one item is spent and the skill is used with
        // 0. With no items and enough gems, a YES_NO box asks to pay. With too few gems nothing
        // happens and no message is shown.
        if (CSingleton<SkillManager2>.Instance.IsCanUse(e2048SKILL_TYPE.EXP_BUFF) == false)
            return;

        int itemCount = CSingleton<_2048User>.Instance.GetItemCount(eSAVE_ITEM.UPGRADE_BUILDING_ITEM);

        if (itemCount <= 0)
        {
            // 보석이 부족하면 구매 불가
            if (CSingleton<_2048User>.Instance.m_gem.Get() < CSingleton<SkillManager2>.Instance.EXP_BUFF_COST)
                return;

            MessageBoxDlg openMessageBox = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE.MESSAGEBOX_DLG) as MessageBoxDlg;
            if (openMessageBox != null)
            {
                // Text 89 gets its "count" parameter filled with the gem cost.
                openMessageBox.SetNotify(CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, 89, "count", CSingleton<SkillManager2>.Instance.EXP_BUFF_COST));
                openMessageBox.SetMode(eMESSAGE_BOX_TYPE.YES_NO, OnEventCommercial_ExpBuff);
            }
            return;
        }

        // The count is written back as one less before the skill is used.
        CSingleton<_2048User>.Instance.SaveItemCount(eSAVE_ITEM.UPGRADE_BUILDING_ITEM, itemCount - 1);
        CSingleton<SkillManager2>.Instance.Use(e2048SKILL_TYPE.EXP_BUFF, 0);
        SetSkillState(e2048SKILL_TYPE.EXP_BUFF);
    }

    public void OnEventCommercial_ExpBuff(object obj)
    {
        // 보석이 부족하면 구매 불가
        if (CSingleton<_2048User>.Instance.m_gem.Get() < CSingleton<SkillManager2>.Instance.EXP_BUFF_COST)
            return;

        // Gems are deducted before the skill is used.
        CSingleton<_2048User>.Instance.m_gem.SetMinus(CSingleton<SkillManager2>.Instance.EXP_BUFF_COST);
        CSingleton<SkillManager2>.Instance.Use(e2048SKILL_TYPE.EXP_BUFF, 0);
    }

    public void OnClickGoldBuff()
    {
        if (CSingleton<SkillManager2>.Instance.IsCanUse(e2048SKILL_TYPE.GOLD_EXP_BUFF) == false)
            return;
        
        // Same flow as OnClickExpBuff, using the gold buff item, GOLD_BUFF_COST and the gold
        // confirm callback; after an item is spent, button slot 3 is refreshed.
        int itemCount = CSingleton<_2048User>.Instance.GetItemCount(eSAVE_ITEM.GOLD_EXP_BUFF_ITEM);

        if(itemCount <= 0)
        {
            // 보석이 부족하면 구매 불가
            if (CSingleton<_2048User>.Instance.m_gem.Get() < CSingleton<SkillManager2>.Instance.GOLD_BUFF_COST)
                return;

            MessageBoxDlg openMessageBox = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE.MESSAGEBOX_DLG) as MessageBoxDlg;
            if (openMessageBox != null)
            {
                openMessageBox.SetNotify(CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, 89, "count", CSingleton<SkillManager2>.Instance.GOLD_BUFF_COST));
                openMessageBox.SetMode(eMESSAGE_BOX_TYPE.YES_NO, OnEventCommercial_GoldBuff);
            }
            return;
        }

		CSingleton<_2048User>.Instance.SaveItemCount(eSAVE_ITEM.GOLD_EXP_BUFF_ITEM, itemCount - 1);
		CSingleton<SkillManager2>.Instance.Use(e2048SKILL_TYPE.GOLD_EXP_BUFF, 0);
		SetSkillState(e2048SKILL_TYPE.GOLD_EXP_BUFF);
	}

    public void OnEventCommercial_GoldBuff(object obj)
    {
        // 보석이 부족하면 구매 불가
        if (CSingleton<_2048User>.Instance.m_gem.Get() < CSingleton<SkillManager2>.Instance.GOLD_BUFF_COST)
            return;

        // Gems are deducted before the skill is used, as in the exp buff callback.
        CSingleton<_2048User>.Instance.m_gem.SetMinus(CSingleton<SkillManager2>.Instance.GOLD_BUFF_COST);
        CSingleton<SkillManager2>.Instance.Use(e2048SKILL_TYPE.GOLD_EXP_BUFF, 0);
    }

    public void CreateGoldCoinObj()
    {
        // Spawns a coin under the MIDDLE parent and raises its sprite depth to 30. If the prefab
        // has no MoveCoinObj, the coin stays without a random start or a goal.
        GameObject obj = ObjectManager.CreateGameObject("Object/MoveCoinAni", ePARENT_OBJ_TYPE.MIDDLE);

        UISprite sprite = obj.GetComponentInChildren<UISprite>();
        if (sprite != null)
            sprite.depth = 30;

        MoveCoinObj moveCoinObj = obj.GetComponentInChildren<MoveCoinObj>();

        if (moveCoinObj == null)
            return;

        moveCoinObj.SetRandom();
        moveCoinObj.SetGoal(m_objGoldEffectEndPoint.transform);
    }

    public void OnClickBlockHelp()
    {
        CSingleton<_2048GridManager>.Instance.ShowBlockNum();
    }

    public void OnClickShop()
    {
        CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048SHOP_DLG);
    }

    public void OnClickReset()
    {
        // ReGame
        CSingleton<_2048GridManager>.Instance.SetGameEnd(false);

        // The game-end flag is cleared first, user and quest state are reset, and then the loading
        // dialog is opened to rebuild play.
        CSingleton<_2048User>.Instance.Reset();
        CSingleton<_2048QuestManager>.Instance.Reset();

        CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048LOADING_DLG);
    }

    public void OnClickMenu()
    {
        CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048MENU_DLG);
    }

    public void OnClickTitle()
    {
        CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048PLAYER_TITLE_DLG);
    }

    public void OnClickLevelUpPackage()
    {
        CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048LEVELUP_PACKAGE_DLG);
    }

    public void OnClickMailBox()
    {
        CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048MAIL_BOX_DLG);
    }
}
