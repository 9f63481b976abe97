/*
 * Runs a two-stage slot-machine gacha. A ring of icon slots lights up in turn, slowing down until
 * it stops on a result rolled in advance. For spaceship results, a second stage then flashes
 * random candidates in the center before settling. A spin starts from OnClickGold, from the
 * confirmed gem path, or from the free path after a successful ad. StartGamble rolls the outcome
 * from _2048GachaManager and fills m_randomBox, and the caller deducts the cost only after it
 * returns true. Update drives the spin through m_timer, first in UpdateGachaMode and then, once
 * m_isDetailMode is set, in UpdateDetailMode. OnStopGamble plays a particle effect whose end calls
 * Reset, which grants the pending m_gachaDetail_Info and clears it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class _2048GambleDlg : DlgBase
{
    /// <summary>
    /// Starting delay in seconds between slot steps; each spin stage restarts the timer from this
    /// value and Update lengthens it.
    /// </summary>
    private const float SLOT_MOVE_DELAY = 0.01f;

    public List<UISprite> m_listIcon = new List<UISprite>();
    public UISprite m_spMainItem;
    public UILabel m_lbUseGold;
    public UILabel m_lbUseGem;
    public UILabel m_lbUseGold2;
    public UILabel m_lbUseGem2;

    public GameObject m_btUseGold_active;
    public GameObject m_btUseGold_off;

    public GameObject m_btUseGem_active;
    public GameObject m_btUseGem_off;

    public UILabel m_ItemCount;
    public UILabel m_lbNoChargeTime;
    public GameObject m_objRewardEffect;

    public UILabel m_lbItemBombCount;
    public UILabel m_lbItemUpgradeCount;
    public UILabel m_lbItemAutoCount;
    public UILabel m_lbItemGoldExpBuffCount;

    /// <summary>
    /// Step timer for the spin; a larger delay means slower movement, and a delay of 0.9 or more is
    /// the signal to stop.
    /// </summary>
    private FrameTimer m_timer = new FrameTimer(SLOT_MOVE_DELAY);
    /// <summary>
    /// Zero-based slot currently highlighted; gacha table indices are one higher, hence the +1 in
    /// GetGachaData and the -1 when stopping.
    /// </summary>
    private int m_rollingIndex;
    /// <summary>
    /// True while a spin is moving; it blocks new spins and lets Update advance.
    /// </summary>
    private bool m_isStart;
    /// <summary>
    /// True while the stop effect plays; StartGamble refuses to run until OnEndStopEffect clears
    /// it.
    /// </summary>
    private bool m_isEffectTime;

    /// <summary>
    /// False during the ring stage, true during the center stage where detail candidates flash.
    /// </summary>
    private bool m_isDetailMode;
    /// <summary>
    /// Set when the rolled detail is a spaceship, meaning the ring stage hands over to the center
    /// stage instead of stopping.
    /// </summary>
    private bool m_isTwoRand;
    private _2048GACHA_INFO m_gacha_Info;
    private _2048GACHA_DETAIL m_gachaDetail_Info;

    /// <summary>
    /// Weighted pickers keyed by GachaCode, rebuilt by SetGachaDetail for the current payment type.
    /// </summary>
    private Dictionary<string, RandomBox> m_randomBox = new Dictionary<string, RandomBox>();
    private List<GameObject> m_listSubIcon = new List<GameObject>();

    private GameObject m_objCenterIcon;

    /// <summary>
    /// DateTime ticks at which the free spin becomes available again; it stays 0 until a free-spin
    /// time is stored, so the free label reads as available.
    /// </summary>
    private long m_nextTickTime;
    private eGACHA_GET_TYPE m_eGachaGetType;


    private UIPanel m_panel;
    /// <summary>
    /// Registers the dialog in the grid manager's open set, which OnDestroy undoes. The gold and
    /// gem buttons show their active or off state from the balances read here only. Reset at the
    /// end grants nothing unless a pending detail exists.
    /// </summary>
    public void Awake()
    {
        InitDlgBase(eDLG_TYPE._2048GAMBLE_DLG, DLG_POSITION.MIDDLE);
        CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Add(GetDlgType());

        m_panel = this.gameObject.GetComponent<UIPanel>();

        m_lbUseGold.text = StringTool.GetCommaNum(_2048GachaManager.Instance.GOLD_GACHA_COST);
        m_lbUseGem.text = StringTool.GetCommaNum(_2048GachaManager.Instance.GEM_GACHA_COST);
        m_lbUseGold2.text = StringTool.GetCommaNum(_2048GachaManager.Instance.GOLD_GACHA_COST);
        m_lbUseGem2.text = StringTool.GetCommaNum(_2048GachaManager.Instance.GEM_GACHA_COST);

        m_btUseGold_active.SetActive(_2048User.Instance.m_money.Get() >= _2048GachaManager.Instance.GOLD_GACHA_COST);
        m_btUseGold_off.SetActive(_2048User.Instance.m_money.Get() < _2048GachaManager.Instance.GOLD_GACHA_COST);

        m_btUseGem_active.SetActive(_2048User.Instance.m_gem.Get() >= _2048GachaManager.Instance.GEM_GACHA_COST);
        m_btUseGem_off.SetActive(_2048User.Instance.m_gem.Get() < _2048GachaManager.Instance.GEM_GACHA_COST);

        SetSubIcon();
        SetNextTick();
        SetItemCount();
        Reset();
    }

    /// <summary>
    /// Reset runs before base teardown, so a result already rolled but not yet granted is awarded
    /// even if the dialog closes mid-spin.
    /// </summary>
    public override void OnDestroy()
    {
        Reset();
        CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Remove(GetDlgType());
        base.OnDestroy();
    }

    /// <summary>
    /// Next free time is the stored last free-spin time plus FREE_GACHA_DELAYTIME_PER_SEC seconds;
    /// with nothing stored, m_nextTickTime keeps its previous value.
    /// </summary>
    public void SetNextTick()
    {
        if (_2048User.Instance.m_lastNoChargeGachaTime.Get() != string.Empty)
        {
            DateTime noChangTime = DateTime.Parse(_2048User.Instance.m_lastNoChargeGachaTime.Get());
            noChangTime = noChangTime.AddSeconds(_2048GachaManager.Instance.FREE_GACHA_DELAYTIME_PER_SEC);
            m_nextTickTime = noChangTime.Ticks;
        }
    }

    private _2048GACHA_INFO GetGachaData(int rollingIndex)
    {
        return _2048GachaManager.Instance.GetGachData(m_eGachaGetType, rollingIndex + 1);
    }
    /// <summary>
    /// Rebuilds one icon per slot for the current m_eGachaGetType, so it must run after that type
    /// changes. Slots with no table entry get no icon.
    /// </summary>
    public void SetSubIcon()
    {
        //Remove 
        for (int removeCount = 0; removeCount < m_listSubIcon.Count; ++removeCount)
        {
            Destroy(m_listSubIcon[removeCount]);
        }
        m_listSubIcon.Clear();

        //어댑터!!!
        for (int iconCount = 0; iconCount < m_listIcon.Count; ++iconCount)
        {
            _2048GACHA_INFO gachaInfo = GetGachaData(iconCount);
            if (gachaInfo == null)
            {
                continue;
            }

            // Icons are parented to the slot's parent rather than the slot, so they stay visible
            // when SetSubIcon(int) deactivates every unselected slot.
            GameObject itemIcon = ObjectManager.CreateGameObject("Images/UI/icon/" + gachaInfo.ItemIconPrefPath, m_listIcon[iconCount].gameObject.transform.parent);
            itemIcon.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            if (iconCount == 0 || iconCount == 8)
            {
                itemIcon.transform.localScale = new Vector3(1.3f, 1.3f, 1.0f);
            }


            UISprite icon = itemIcon.GetComponentInChildren<UISprite>();
            if (icon != null)
            {
                // One above the slot sprite's depth, so the icon draws over its slot background.
                icon.depth = m_listIcon[iconCount].depth + 1;
            }

            m_listSubIcon.Add(itemIcon);
        }
    }

    /// <summary>
    /// Shows the item name and reward count using interface text 62; the visible count is switched
    /// on here as well.
    /// </summary>
    public void SetCenterItemCountText(_2048GACHA_DETAIL detail)
    {
        m_ItemCount.gameObject.SetActive(true);
        m_ItemCount.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, 62, "itemname", detail.GetItemName(), "count", detail.Reward_Count);
 
    }

    /// <summary>
    /// Returns a weighted random detail for the code, or null when m_randomBox has no picker for
    /// it, such as when every entry for the code was filtered out.
    /// </summary>
    public _2048GACHA_DETAIL GetRandomDetailData(string code)
    {
        if (!m_randomBox.ContainsKey(code))
        {
            return null;
        }

        return m_randomBox[code].GetRandItem() as _2048GACHA_DETAIL;
    }

    /// <summary>
    /// Replaces any previous center icon with the prefab at path, scaled to 0.7 and sized to
    /// m_spMainItem's width and height one depth above it.
    /// </summary>
    public void SetCenterIcon(string path)
    {
        //Remove
        if (m_objCenterIcon != null)
        {
            Destroy(m_objCenterIcon);
        }

        m_spMainItem.gameObject.SetActive(true);
        //Adapter
        m_objCenterIcon = ObjectManager.CreateGameObject(path, m_spMainItem.gameObject.transform);
        m_objCenterIcon.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        m_objCenterIcon.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);

        UISprite icon = m_objCenterIcon.GetComponentInChildren<UISprite>();
        if (icon != null)
        {
            icon.depth = m_spMainItem.depth + 1;
            icon.width = m_spMainItem.width;
            icon.height = m_spMainItem.height;
        }


    }

    /// <summary>
    /// The free-spin countdown refreshes every frame, even when no spin is running.
    /// </summary>
    public void Update()
    {
        UpdateNoChangeTime();
        
        if (m_isStart == false || m_gacha_Info == null)
        {
            return;
        }
        
        // Nothing moves until the current delay has elapsed; IsEnd_SetNext also starts the next
        // interval.
        if (m_timer.IsEnd_SetNext() == false)
        {
            return;
        }

        // Decelerating schedule: from 0.01 the delay grows by 0.002 per step until it reaches
        // about 0.1 (roughly 45 steps). It then grows by 0.1 per step through 0.8 to 0.9 or more,
        // where it stays and the stage may stop.
        if (m_timer.GetDelayTime() < 0.1)
        {
            m_timer.SetDelayTime(m_timer.GetDelayTime() + 0.002f, 0.0f);
        }
        else if (m_timer.GetDelayTime() < 0.8)
        {
            m_timer.SetDelayTime(m_timer.GetDelayTime() + 0.1f, 0.0f);
        }
        else if (m_timer.GetDelayTime() < 0.9)
        {
            m_timer.SetDelayTime(m_timer.GetDelayTime() + 0.1f, 0.0f);
        }

        CSingleton<GameSoundManager>.Instance.PlaySound(eAUDIO_TYPE.SFX, "GACHA_SELECT");

        if (m_isDetailMode == false)
        {
            UpdateGachaMode();
        }
        else
        {
            UpdateDetailMode();
        }
    }

    /// <summary>
    /// When the current time is past m_nextTickTime, shows interface text 65. Otherwise shows the
    /// remaining time as hours, minutes and seconds, e.g. 5400 s left shows 01 : 30 : 00.
    /// </summary>
    public void UpdateNoChangeTime()
    {
        if (DateTime.Now.Ticks > m_nextTickTime)
        {
            m_lbNoChargeTime.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, 65);
        }
        else
        {
            long ticks = m_nextTickTime - DateTime.Now.Ticks;
            TimeSpan diff = new TimeSpan(ticks);
            m_lbNoChargeTime.text = string.Format("{0:00} : {1:00} : {2:00}"
                    , diff.Hours
                    , diff.Minutes
                    , diff.Seconds);
        }
    }

    /// <summary>
    /// Advances one slot per timer step and wraps to 0 past the last slot. Once the delay is 0.9 or
    /// more, it keeps circling until it reaches a slot whose reward type matches the pre-rolled
    /// m_gacha_Info.
    /// </summary>
    public void UpdateGachaMode()
    {
        m_rollingIndex += 1;
        if(m_rollingIndex < 0)
        {
            m_rollingIndex = 0;
        }

        if(m_rollingIndex >= m_listIcon.Count)
        {
            m_rollingIndex = 0;
        }
        SetSubIcon(m_rollingIndex, true);

        if (m_timer.GetDelayTime() >= 0.9)
        {
            _2048GACHA_INFO select = GetGachaData(m_rollingIndex);
            if (select == null)
            {
                return;
            }
            if (m_gacha_Info.eRewardType == select.eRewardType)
            {
                // Converts the table's one-based index back to a slot index and restarts the timer
                // for the center stage.
                m_rollingIndex = select.index - 1;
                m_isDetailMode = true;
                m_timer.SetDelayTime(SLOT_MOVE_DELAY, 0.0f);

                //1015하드싱 3배가챠로 인하여 예외처리가 존재.
                if (m_gacha_Info.eRewardType == eGACHA_REWARD.GACHAONEMORE)
                {
                    // For GACHAONEMORE, StartGamble rolls a fresh result into m_gacha_Info and
                    // m_gachaDetail_Info and clears m_isDetailMode before the stop logic below
                    // runs, so m_isTwoRand below and the later reward both refer to the new roll.
                    StartGamble();
                }

                // Non-spaceship results stop here on the ring. For spaceships the center stage
                // takes over, driven by Update.
                if (m_isTwoRand == false)
                {
                    OnStopGamble(m_rollingIndex);
                    if (m_gachaDetail_Info != null)
                    {
                        SetCenterItemCountText(m_gachaDetail_Info);
                    }
                }
                else
                {
                    CSingleton<GameSoundManager>.Instance.PlaySound(eAUDIO_TYPE.SFX, "GACHA_SELECT");
                }
            }
        }
    }

    /// <summary>
    /// While the delay is under 0.9, flashes random candidates from the same GachaCode; once it
    /// reaches 0.9, shows the real pre-rolled detail and stops. Only spaceship details swap the
    /// center icon.
    /// </summary>
    public void UpdateDetailMode()
    {
        if (m_gachaDetail_Info == null)
        {
            return;
        }

        bool isOK = false;
        _2048GACHA_DETAIL detailData = null;
        if (m_timer.GetDelayTime() < 0.9)
        {
            detailData = GetRandomDetailData(m_gachaDetail_Info.GachaCode);
            if (detailData == null)    //해금되어 있지 않는 경우가 존재함.(값이존재X)
            {
                m_ItemCount.gameObject.SetActive(false);
                CSingleton<GameSoundManager>.Instance.PlaySound(eAUDIO_TYPE.SFX, "GACHA_SELECT");
                return;
            }
        }
        else
        {
            isOK = true;
            detailData = m_gachaDetail_Info;
        }

        SetCenterItemCountText(detailData);
        if(detailData.eRewardType == eGACHA_REWARD.GACHASPACESHIP)
        {
            SetCenterIcon("Images/Char/SpaceShips/"+ detailData.IconImg);
        }

        if (isOK == true)
        {
            OnStopGamble(m_rollingIndex);
        }
    }

    /// <summary>
    /// Activates only the slot sprite at index. When setMainIcon is true, it also shows that slot's
    /// item in the center, with a random detail count as a preview, or hides the count if none is
    /// available.
    /// </summary>
    public void SetSubIcon(int index, bool setMainIcon = true)
    {
        for (int iconCount = 0; iconCount < m_listIcon.Count; ++iconCount)
        {
            m_listIcon[iconCount].gameObject.SetActive(iconCount == index);
        }

        if(setMainIcon == true)
        {
            _2048GACHA_INFO gachaInfo = _2048GachaManager.Instance.GetGachData(m_eGachaGetType, index + 1);
            if (gachaInfo == null)
            {
                return;
            }

            SetCenterIcon("Images/UI/icon/" + gachaInfo.ItemIconPrefPath);
            _2048GACHA_DETAIL data = GetRandomDetailData(gachaInfo.ItemCode);
            if (data != null)
            {
                m_ItemCount.gameObject.SetActive(true);
                SetCenterItemCountText(data);
            }
            else
            {
                m_ItemCount.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// GACHA 사용 BUTTON을 누른 경우
    /// </summary>
    public void OnClickGold()
    {
        if(m_isStart == true)
        {
            return;
        }

        // The spin is refused when gold is short; the button state set in Awake is not consulted
        // here.
        if (_2048User.Instance.m_money.Get() < _2048GachaManager.Instance.GOLD_GACHA_COST)
        {
            return;
        }

        m_eGachaGetType = eGACHA_GET_TYPE.GOLD;
        SetSubIcon();
        // Gold is deducted only after the spin has really started, so a failed StartGamble costs
        // nothing.
        if (StartGamble() == false)
        {
            return;
        }
        _2048User.Instance.m_money.SetMinus(_2048GachaManager.Instance.GOLD_GACHA_COST);
    }

    public void OnClickGem()
    {
        if (m_isStart == true)
        {
            return;
        }

        if (_2048User.Instance.m_gem.Get() < _2048GachaManager.Instance.GEM_GACHA_COST)
        {
            return;
        }

        // Gem spins first ask for confirmation with the cost in interface text 64; the charge
        // happens in OnEventGemUse once the player confirms.
        MessageBoxDlg okDialog = (DlgManager.Instance.LoadDlg(eDLG_TYPE.MESSAGEBOX_DLG)) as MessageBoxDlg;
        if (okDialog != null)
        {
            okDialog.SetNotify(CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, 64,"count", _2048GachaManager.Instance.GEM_GACHA_COST));
            okDialog.SetMode(eMESSAGE_BOX_TYPE.YES_NO, OnEventGemUse, null);
        }
    }

    /// <summary>
    /// Callback for the gem confirmation: switches to the CASH table, rebuilds the slot icons, and
    /// deducts gems only if StartGamble succeeds.
    /// </summary>
    public void OnEventGemUse(object obj)
    {
        m_eGachaGetType = eGACHA_GET_TYPE.CASH;
        SetSubIcon();
        if (StartGamble() == false)
        {
            return;
        }
        _2048User.Instance.m_gem.SetMinus(_2048GachaManager.Instance.GEM_GACHA_COST);
    }
    /// <summary>
    /// 무로가챠를 누른 경우 
    /// </summary>
    public void OnClickFree()
    {
        if (m_isStart == true)
        {
            return;
        }

        // The free spin draws from the GOLD table.
        m_eGachaGetType = eGACHA_GET_TYPE.GOLD;
        SetSubIcon();
        if (_2048User.Instance.m_lastNoChargeGachaTime.Get() != string.Empty)
        {
            DateTime noChangTime = DateTime.Parse(_2048User.Instance.m_lastNoChargeGachaTime.Get());
            noChangTime = noChangTime.AddSeconds(_2048GachaManager.Instance.FREE_GACHA_DELAYTIME_PER_SEC);
            // Still within the cooldown, so nothing happens.
            if (noChangTime > DateTime.Now)
            {
                return;
            }
        }

        if (CSingleton<AdsManager>.Instance.IsReady() == false)
        {
            return;
        }

        // When IsEndEvent reports true for ADS_REMOVE, the ad is shown without the confirmation
        // dialog.
        if (_2048EventManager.Instance.IsEndEvent(eEVENT_TYPE.ADS_REMOVE) == true)
        {
            OnEventShowCommercial(null);
            return;
        }

        MessageBoxDlg okDialog = (DlgManager.Instance.LoadDlg(eDLG_TYPE.MESSAGEBOX_DLG)) as MessageBoxDlg;
        if (okDialog != null)
        {
            okDialog.SetNotify(CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, 63));
            okDialog.SetMode(eMESSAGE_BOX_TYPE.YES_NO, OnEventShowCommercial, null);
        }
    }

    /// <summary>
    /// Registers OnEndCommercial as the ad completion callback before showing, so the spin starts
    /// only when the ad reports back.
    /// </summary>
    public void OnEventShowCommercial(object obj)
    {
        CSingleton<AdsManager>.Instance.m_onEvent_EndShow = OnEndCommercial;
        CSingleton<AdsManager>.Instance.Show();
    }

    public void OnEndCommercial(eADS_RESULT result)
    {
        if(result != eADS_RESULT.SUCCESS)
        {
            return;
        }
        // The free-spin time is recorded only after a spin actually starts. It is written with
        // ToString and read back with DateTime.Parse, both using the current culture.
        if (StartGamble() == false)
        {
            return;
        }

        _2048User.Instance.m_lastNoChargeGachaTime.Set(System.DateTime.Now.ToString());
        SetNextTick();
    }

    /// <summary>
    /// Rolls the outcome before any animation. It returns false, and the caller charges nothing,
    /// when an effect is playing, when no gacha entry exists, or when no eligible detail is found
    /// within the retries. For GACHAONEMORE no detail is picked here.
    /// </summary>
    private bool StartGamble()
    {
        if(m_isEffectTime == true)
        {
            return false;
        }

        m_gacha_Info = _2048GachaManager.Instance.GetGachaRandomData(m_eGachaGetType);
        if (m_gacha_Info == null)
        {
            return false;
        }

        m_isTwoRand = false;
        SetGachaDetail();
        eGACHA_REWARD rewardType = (eGACHA_REWARD)m_gacha_Info.eRewardType;
        if (rewardType != eGACHA_REWARD.GACHAONEMORE)
        {
            m_gachaDetail_Info = GetRandomDetailData(m_gacha_Info.ItemCode);
            if (m_gachaDetail_Info == null)   //해금되어 있지 않는 경우가 존재함.(값이존재X)
            {
                // Re-rolls the top-level result until a detail exists. The counter goes 5, 4 down
                // to -1, so the sixth try returns false even if it found a detail.
                int RetryCount = 5;
                while (m_gachaDetail_Info == null)
                {
                    m_gacha_Info = _2048GachaManager.Instance.GetGachaRandomData(m_eGachaGetType);
                    m_gachaDetail_Info = GetRandomDetailData(m_gacha_Info.ItemCode);
                    if (m_gachaDetail_Info != null && m_gachaDetail_Info.eRewardType == eGACHA_REWARD.GACHASPACESHIP)
                    {
                        _2048SPACESHIP_INFO spaceShipNInfo = _2048TitleManager.Instance.GetSpaceShipData(m_gachaDetail_Info.RewardItem);
                        // A spaceship whose record is missing or which is already owned more than
                        // 5 times is rejected and rolled again.
                        if (spaceShipNInfo == null || _2048TitleManager.Instance.m_listGotSpaceShip.Get((int)spaceShipNInfo.Index) > 5)
                        {
                            m_gachaDetail_Info = null;
                        }
                    }
                    RetryCount--;
                    if (RetryCount < 0)
                    {
                        //5번동안 무한루프를 방지
                        return false;
                    }
                }
                // Rebuilds the pickers for the type, since m_gacha_Info changed during the
                // retries.
                SetGachaDetail();
            }

            if (m_gachaDetail_Info.eRewardType == eGACHA_REWARD.GACHASPACESHIP)
            {
                m_isTwoRand = true;
            }
        }

        m_isDetailMode = false;
        m_isStart = true;
        m_timer.SetDelayTime(SLOT_MOVE_DELAY, 0.0f);

        m_ItemCount.gameObject.SetActive(false);

        return true;
    }

    /// <summary>
    /// Leaves m_randomBox untouched when the table has no entry for the current ItemCode. Otherwise
    /// it rebuilds pickers for every detail of the current payment type, grouped by GachaCode and
    /// weighted by Rate.
    /// </summary>
    private void SetGachaDetail()
    {
        if (_2048GachaManager.Instance.m_listGachaDetailData.ContainsKey(m_eGachaGetType, m_gacha_Info.ItemCode) == false)
        {
            return;
        }

        m_randomBox.Clear();
        foreach (Dictionary<int, _2048GACHA_DETAIL> detail in _2048GachaManager.Instance.m_listGachaDetailData[m_eGachaGetType].Values)
        {
            foreach (_2048GACHA_DETAIL detailData in detail.Values)
            {
                if (detailData.eRewardType == eGACHA_REWARD.GACHASPACESHIP)
                {
                    _2048SPACESHIP_INFO spaceShipNInfo = _2048TitleManager.Instance.GetSpaceShipData(detailData.RewardItem);
                    // Spaceships at more than 5 copies are left out, matching the cap of 6 in
                    // SetReward: owning 5 keeps one eligible, and the win that makes 6 excludes it
                    // from then on.
                    if (spaceShipNInfo == null || _2048TitleManager.Instance.m_listGotSpaceShip.Get((int)spaceShipNInfo.Index) > 5)
                    {
                        continue;
                    }
                }

                if (m_randomBox.ContainsKey(detailData.GachaCode) == false)
                {
                    m_randomBox.Add(detailData.GachaCode, new RandomBox());
                }

                m_randomBox[detailData.GachaCode].Add(detailData.index, detailData.Rate, detailData);
            }
        }

    }
    /// <summary>
    /// Applies the reward: the four item types add Reward_Count to the matching saved item and show
    /// the result dialog. A spaceship raises its owned count by one, up to 6, and shows no dialog
    /// because shopIcon stays MAX.
    /// </summary>
    private bool SetReward(_2048GACHA_DETAIL data)
    {
        eSHOP_ICON shopIcon = eSHOP_ICON.MAX;
        if(data.eRewardType == eGACHA_REWARD.GACHAAUTO)
        {
            _2048User.Instance.AddItemCount(eSAVE_ITEM.AUTO_PLAY_SKILL_ITEM, data.Reward_Count);
            shopIcon = eSHOP_ICON.AUTO;
        }

        if (data.eRewardType == eGACHA_REWARD.GACHABOMB)
        {
            _2048User.Instance.AddItemCount(eSAVE_ITEM.BOMB_ITEM, data.Reward_Count);
            shopIcon = eSHOP_ICON.BOMB;
        }

        if (data.eRewardType == eGACHA_REWARD.GACHAUPGRADE)
        {
            _2048User.Instance.AddItemCount(eSAVE_ITEM.UPGRADE_BUILDING_ITEM, data.Reward_Count);
            shopIcon = eSHOP_ICON.UPGRADE;
        }

        if (data.eRewardType == eGACHA_REWARD.GACHABUFF)
        {
            _2048User.Instance.AddItemCount(eSAVE_ITEM.GOLD_EXP_BUFF_ITEM, data.Reward_Count);
            shopIcon = eSHOP_ICON.POTION;
        }

        if (data.eRewardType == eGACHA_REWARD.GACHASPACESHIP)
        {
            _2048SPACESHIP_INFO spaceshipInfo = _2048TitleManager.Instance.GetSpaceShipData(data.RewardItem);
            if (spaceshipInfo != null && _2048TitleManager.Instance.m_listGotSpaceShip.Get(spaceshipInfo.Index) < 6)
            {
                _2048TitleManager.Instance.m_listGotSpaceShip.Set(spaceshipInfo.Index, _2048TitleManager.Instance.m_listGotSpaceShip.Get(spaceshipInfo.Index) + 1);
            }
        }

        if (m_objRewardEffect != null)
        {
            m_objRewardEffect.SetActive(true);
        }

        if (shopIcon != eSHOP_ICON.MAX)
        {
            _2048CashItemResultDlg resultDlg = (DlgManager.Instance.LoadDlg(eDLG_TYPE._2048CASHITEM_RESULT_DLG)) as _2048CashItemResultDlg;
            if (resultDlg != null)
            {
                resultDlg.SetIcon(shopIcon, data.Reward_Count, 0);
            }
        }
        return true;
    }

    public void SetItemCount()
    {
        m_lbItemBombCount.text = StringTool.GetCommaNum(_2048User.Instance.GetItemCount(eSAVE_ITEM.BOMB_ITEM));
        m_lbItemUpgradeCount.text = StringTool.GetCommaNum(_2048User.Instance.GetItemCount(eSAVE_ITEM.UPGRADE_BUILDING_ITEM));
        m_lbItemAutoCount.text = StringTool.GetCommaNum(_2048User.Instance.GetItemCount(eSAVE_ITEM.AUTO_PLAY_SKILL_ITEM));
        m_lbItemGoldExpBuffCount.text = StringTool.GetCommaNum(_2048User.Instance.GetItemCount(eSAVE_ITEM.GOLD_EXP_BUFF_ITEM));
    }

    /// <summary>
    /// Plays a particle effect at the stopped slot. When it has a ParticleControler, it ends the
    /// spin, blocks new spins during the effect, and grants the reward when the effect ends; if the
    /// particle object is not created, the reward is granted at once.
    /// </summary>
    public void OnStopGamble(int index)
    {
        GameObject obj = ObjectManager.CreateGameObject("particle/MagicNovaYellow", this.gameObject.transform);
        if (obj != null)
        {
            obj.transform.position = m_listIcon[index].gameObject.transform.position;
            ParticleControler particle = obj.GetComponent<ParticleControler>();
            if(particle != null)
            {
                // One above the panel's starting render queue, so the particle draws over this
                // panel's widgets.
                particle.SetRenderQue(m_panel.startingRenderQueue + 1);
                m_isStart = false;
                m_isEffectTime = true;
                particle.m_onEndEffect = OnEndStopEffect;
            }
            CSingleton<GameSoundManager>.Instance.PlaySound(eAUDIO_TYPE.SFX, "NOBA_SOUND");
        }
        else
        {
            Reset();
        }
    }

    public void OnEndStopEffect(object obj)
    {
        m_isEffectTime = false;
        Reset();
    }
    /// <summary>
    /// Stops the spin and grants the pending detail, if any. Clearing m_gachaDetail_Info afterwards
    /// keeps a later call, such as the one in OnDestroy, from granting it again.
    /// </summary>
    public void Reset()
    {
        m_isStart = false;
        if(m_gachaDetail_Info == null)
        {
            return;
        }

        SetReward(m_gachaDetail_Info);
        m_gachaDetail_Info = null;
    }
}
