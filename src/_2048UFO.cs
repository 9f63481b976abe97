/*
 * Shows a clickable sheep on a timer to offer a rewarded video ad for gems. While hidden and while
 * an ad is ready, Update adds frame time to a saved wait time. When the wait passes the shop
 * interval times 60, the wait resets and SetStart shows the sheep and starts the move effect.
 * Releasing a press hides it through ResetPosition, then plays the ad at once if the ADS_REMOVE
 * check passes, or first asks with a yes/no box. A finished ad adds gems and opens a result
 * dialog.
 */
using UnityEngine;

public class _2048UFO : MonoBehaviour
{
    public GameObject m_objSheep;

    public bool m_isTestStart;
    public PlayerPrefsSaveFloat m_waitTime;

    bool m_isAppear = false;

    UI_SFX_MOVE_APPEAR m_uiEffect;
    BoxCollider m_collider;

    bool m_isClicked = false;
	
    public void Awake()
    {
        // Any wait time set in the inspector is replaced here with one read under this saved key.
        m_waitTime = new PlayerPrefsSaveFloat("_2048UFOTime", null, false);

        m_collider = gameObject.GetComponent<BoxCollider>();
        m_uiEffect = gameObject.GetComponent<UI_SFX_MOVE_APPEAR>();

        m_uiEffect.SetPosition(m_collider.size.x, m_collider.size.y);

        ResetPosition();
    }

    public void ResetPosition()
    {
        m_uiEffect.SetPositoin();
        m_isAppear = false;
        m_isClicked = false;
        m_objSheep.SetActive(false);
    }

    public void LateUpdate()
    {
        PlayBaseDlg tDlg = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE.PLAY_BASE_DLG) as PlayBaseDlg;
        if (tDlg == null)
            return;
    }

    public void Update()
    {
        // While the test flag is on, SetStart runs every frame, even when the sheep is already
        // shown.
        if (m_isTestStart)
            SetStart();

        // Once shown, the timer stops until ResetPosition clears m_isAppear.
        if (m_isAppear)
            return;

        // No time builds up while no ad is ready.
        if (!CSingleton<AdsManager>.Instance.IsReady())
            return;

        if (m_waitTime.Get() < 0)
            m_waitTime.Set(0);

        // Time.deltaTime adds seconds, so an interval of 5 shows the sheep after more than 300
        // seconds of counted frames.
        if (m_waitTime.Get() > CSingleton<_2048ShopManager>.Instance.VIDEO_APPEARANCE_INTERVAL * 60)
        {
            m_waitTime.Set(0);
            SetStart();
            return;
        }

        m_waitTime.Add(Time.deltaTime);              
    }

    public void SetStart()
    {
        m_objSheep.SetActive(true);
        m_uiEffect.m_isStart = true;
        m_isAppear = true;
    }

    void OnPress(bool isPressed)
    {
        // Acts on release only; the press-down call returns here.
        if (isPressed)
            return;

        if (m_isClicked)
            return;

        m_isClicked = true;

        // Hides the sheep before any dialog, so the timer starts again from zero for the next
        // showing.
        ResetPosition();

        if( CSingleton<_2048EventManager>.Instance.IsEndEvent(eEVENT_TYPE.ADS_REMOVE) )
        {
            OnMessageBoxOK(null);
            return;
        }

        ShowMessageBox(null);
    }

    public void ShowMessageBox(object obj)
    {
        MessageBoxDlg tDlg = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE.MESSAGEBOX_DLG) as MessageBoxDlg;
        if( tDlg != null )
        {
            tDlg.SetTitle(CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, 73));
            tDlg.SetNotify(CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, 74, "count", CSingleton<_2048ShopManager>.Instance.VIDEO_REWARD));

            tDlg.SetMode(eMESSAGE_BOX_TYPE.YES_NO, OnMessageBoxOK, null, OnMessageBoxCancel, null, null, null);
        }
    }

    public void OnMessageBoxOK(object data)
    {
        // The callback is set before Show so the ad result comes back to this instance.
        CSingleton<AdsManager>.Instance.m_onEvent_EndShow = OnAdsShowResultCallBack;
        CSingleton<AdsManager>.Instance.Show();
    }

    public void OnMessageBoxCancel(object data)
    {
    }

    private void OnAdsShowResultCallBack( eADS_RESULT result )
    {
        // Only a finished ad gives the reward; any other result gives nothing.
        if( eADS_RESULT.FINISHED == result )
        {
            // 보상 보상
            CSingleton<_2048User>.Instance.m_gem.Add(CSingleton<_2048ShopManager>.Instance.VIDEO_REWARD);

            _2048CashItemResultDlg tDlg = CSingleton<DlgManager>.Instance.LoadDlg( eDLG_TYPE._2048CASHITEM_RESULT_DLG) as _2048CashItemResultDlg;
            if( tDlg != null )
                tDlg.SetIcon(eSHOP_ICON.GEM, CSingleton<_2048ShopManager>.Instance.VIDEO_REWARD, 0L);
        }
    }
}
