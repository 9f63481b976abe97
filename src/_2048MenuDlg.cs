/*
 * Game menu dialog that routes each button to another dialog, closing itself first, except the
 * ranking and achievement buttons, which open store pages and leave the menu open. Awake registers
 * the dialog type with the grid manager's open-dialog collection, hides the ranking and
 * achievement buttons when PlatformManager reports no internet use, shows the unread-mail marker,
 * and prints the current mission's heart cost on the restart label; OnDestroy removes the
 * registration. Restart compares the player's hearts with that cost: with enough, it opens the
 * game-over dialog in restart mode, otherwise it offers a rewarded video whose completion grants
 * hearts.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class _2048MenuDlg : DlgBase
{
    public GameObject m_objMailNoti;
    public UILabel m_lbRestartHeart;

    public GameObject   _rankingBtn;
    public GameObject   _achievementBtn;
    public GameObject   _cuponBtn;

    private void Awake()
    {
        // Lets the back key close this menu; set before InitDlgBase runs.
        m_bBackKeyClose = true;
        InitDlgBase(eDLG_TYPE._2048MENU_DLG, DLG_POSITION.MIDDLE);
        // Paired with the Remove in OnDestroy, so the grid manager's open-dialog collection holds
        // this type only while the menu exists.
        CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Add(GetDlgType());
        setMarketBTNStat();
        SetMailNoti();
        // Shows the same HeartCost that OnClickRestart compares against the player's hearts.
        m_lbRestartHeart.text = CSingleton<_2048QuestManager>.Instance.GetCurMission().HeartCost.ToString();
    }
    public override void OnDestroy()
    {
        CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Remove(GetDlgType());
        base.OnDestroy();
    }

    public void SetMailNoti()
    {
        // Does nothing if no marker object is assigned; otherwise the marker is visible only while
        // the post manager reports unread mail.
        if (null == m_objMailNoti)
            return;
        
        m_objMailNoti.SetActive( CSingleton<PostManager_ClientOnly>.Instance.IsExistNotReadPost() );
    }

    public void OnClickOK()
    {
        Close();
    }

    public void OnClickTutorial()
    {
        Close();
        CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048TUTORIAL_DLG);
    }

    public void OnClickChallenge()
    {
        Close();
        CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048CHALLENGE_DLG);
    }

    public void OnClickShop()
    {
        Close();
        CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048SHOP_DLG);
    }

    public void OnClickSetting()
    {
        Close();
        CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE.SETTING_DLG);
    }

    public void OnClickRestart()
    {
        // The menu closes before either branch, so the message box or the game-over dialog takes
        // its place.
        Close();
        // Only a strictly smaller heart count is refused: with 2 hearts and a HeartCost of 3 the
        // video offer appears, and with 3 hearts the restart goes ahead.
        if (CSingleton<_2048User>.Instance.m_heart.Get() < CSingleton<_2048QuestManager>.Instance.GetCurMission().HeartCost) {
            MessageBoxDlg m_messageBox = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE.MESSAGEBOX_DLG) as MessageBoxDlg;
            if (m_messageBox != null) {
                // The message fills its 'count' placeholder with VIDEO_REWARD_HEART, the same
                // number OnEndCommercial later adds.
                m_messageBox.SetNotify(CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, 107, "count", CSingleton<_2048HeartManager>.Instance.VIDEO_REWARD_HEART));
                // Only the YES handler is given, and OnClickEvent_Ads ignores the object it
                // receives.
                m_messageBox.SetMode(eMESSAGE_BOX_TYPE.YES_NO, OnClickEvent_Ads, null, null, null, null, null);
            }
        }else
        {
            _2048GameOverDlg m_dlg = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048GAMEOVER_DLG) as _2048GameOverDlg;
            if (m_dlg != null) {
                m_dlg.SetRestart(true);
            }

        }
    }

    public void OnClickEvent_Ads(System.Object obj)
    {
        // Assigned before Show so this showing reports to OnEndCommercial; plain assignment
        // replaces any handler already on the shared manager.
        CSingleton<AdsManager>.Instance.m_onEvent_EndShow = new AdsManager.OnEndShow(OnEndCommercial);
        CSingleton<AdsManager>.Instance.Show();
    }
    public void OnEndCommercial(eADS_RESULT result)
    {
        // Any result other than eRESULT_FINISHED grants nothing.
        if (result != eADS_RESULT.eRESULT_FINISHED) return;

        // Hearts are only added here; the restart is not retried, so the player presses Restart
        // again.
        CSingleton<_2048User>.Instance.m_heart.Add(CSingleton<_2048HeartManager>.Instance.VIDEO_REWARD_HEART);
    }

    public void OnClickWorld()
    {
        Close();
        // Opens the game-over dialog without calling SetRestart, unlike OnClickRestart.
        CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048GAMEOVER_DLG);
    }

    public void OnClickMyInfo()
    {
        Close();
        CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048MY_INFO_DLG);
    }

    public void OnClickPlayerTitle()
    {
        Close();
        CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048PLAYER_TITLE_DLG);
    }

    public void OnClickCoupon()
    {
        Close();
        CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE.EVENT_CODE_DLG);
    }

    public void OnClickBlock()
    {
        Close();
        CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048BLOCK_LIST_DLG);
    }

    public void OnClickMail()
    {
        Close();
        CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048MAIL_BOX_DLG);
    }

    public void OnClickRanking()
    {
        // Set before showing the store page; neither this handler nor OnClickAchievement closes
        // the menu.
        AdMobManager.SetNotShowOne(true);
        CSingleton<GooglePlayStoreManager>.Instance.ShowLeaderBoard();
    }

    public void OnClickAchievement()
    {
        AdMobManager.SetNotShowOne(true);
        CSingleton<GooglePlayStoreManager>.Instance.ShowAchievement();
    }

    private void setMarketBTNStat()
    {
         // Each button is shown only when PlatformManager.IsUseInternet is true; an unassigned
         // button is skipped.
         if(null != _rankingBtn )
             _rankingBtn.SetActive( PlatformManager.IsUseInternet() );
         if (null != _achievementBtn)
             _achievementBtn.SetActive(PlatformManager.IsUseInternet());
    }

}
