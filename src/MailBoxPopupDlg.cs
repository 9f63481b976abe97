/*
 * Popup for one mail item. SetData fills the title, the message and up to one icon slot per
 * reward. OnClickGet adds the rewards to the user, marks the mail as read and saves PlayerPrefs.
 * It then opens the result dialog, refreshes the mailbox list and the play screen's mail notice,
 * and closes.
 */
using System.Collections.Generic;
using UnityEngine;

public class MailBoxPopupDlg : DlgBase {
    public UILabel m_lbTitle;
    public UILabel m_lbComment;
    public UIButton m_btGet;

    private _2048POST_DATA m_data;
    private int m_iconListIndex = 0;

    public List<UISprite> m_spItemIconList = new List<UISprite>();
    public List<UILabel> m_lbValueList = new List<UILabel>();

    #region 초기화
    public void Awake()
    {
        m_bBackKeyClose = true;
        InitDlgBase(eDLG_TYPE._2048MAILBOX_POPUP_DLG, DLG_POSITION.MIDDLE);
        CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Add(GetDlgType());
    }

    /// <summary>
    /// Must be called before OnClickGet; until then m_data is null and Get does nothing.
    /// </summary>
    public void SetData(_2048POST_DATA data)
    {   
        m_data = data;
        m_lbTitle.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, data.Post_Title_Key);
        m_lbComment.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, data.MsgKey);
        m_iconListIndex = 0;
        // Both lists are walked with the icon list's count, so m_lbValueList needs at least that
        // many entries.
        for (int a = 0; a < m_spItemIconList.Count; a++)
        {
            m_spItemIconList[a].gameObject.SetActive(false);
            m_lbValueList[a].gameObject.SetActive(false);
        }

		// Slots are filled in this order, and rewards of zero are skipped. For example, Gem 0,
		// Gold 500 and BOMB_ITEM 2 put gold in slot 0 and bomb in slot 1.
		SetIcon(eSHOP_ICON.GEM		, data.Gem);
		SetIcon(eSHOP_ICON.GOLD		, data.Gold);
		SetIcon(eSHOP_ICON.BOMB		, data.BOMB_ITEM);
		SetIcon(eSHOP_ICON.AUTO		, data.AUTO_ITEM);
        SetIcon(eSHOP_ICON.UPGRADE  , data.UPGRADE_ITEM);
        SetIcon(eSHOP_ICON.POTION   , data.GOLD_EXPBUF_ITEM);        

        // A mail that was already collected keeps its Get button hidden, so its rewards cannot be
        // given twice.
        if (CSingleton<PostManager_ClientOnly>.Instance.IsGetPost(m_data.Index))
        {
            m_btGet.gameObject.SetActive(false);
        }

        // 보상이 전부 0 이면 읽음처리는 업데이트나 팝업을 닫을때 여기서 셋팅함
        if (data.Gem <= 0 && data.Gold <= 0 && data.BOMB_ITEM <= 0 && data.AUTO_ITEM <= 0 && data.UPGRADE_ITEM <= 0 && data.GOLD_EXPBUF_ITEM <= 0 )
        {
            // With no rewards there is nothing to collect, so the mail is marked read as soon as
            // it is opened.
            CSingleton<PostManager_ClientOnly>.Instance.m_saveReadPost.SetAutoOnly(data.Index);
        }
    }
    #endregion

    #region 팝업에 아이템 셋팅
    /// <summary>
    /// Fills the next free slot and moves m_iconListIndex forward. Once slots run out, further
    /// rewards are not shown.
    /// </summary>
    public void SetIcon(eSHOP_ICON type, long count, long bonusCount = 0)
    {
        if (count <= 0)
            return;

        if (m_lbValueList.Count <= m_iconListIndex || m_spItemIconList.Count <= m_iconListIndex)
            return;

        m_spItemIconList[m_iconListIndex].gameObject.SetActive(true);
        m_lbValueList[m_iconListIndex].gameObject.SetActive(true);
        _2048SHOP_ICON_DATA data = CSingleton<_2048ShopManager>.Instance.GetShopIconData(type);
        GameTool.SetSprite(m_spItemIconList[m_iconListIndex].gameObject, "Atlas/DreamAtlas", data.IconImage);
        m_lbValueList[m_iconListIndex].text = "x" + StringTool.GetCommaNum(count);

        if(bonusCount > 0)
        {
            // The label becomes "x" plus the count, followed by " + " and the bonus when a bonus
            // is passed.
            m_lbValueList[m_iconListIndex].text += " + " + StringTool.GetCommaNum(bonusCount);
        }

        m_iconListIndex++;
    }
    #endregion

    #region 제거
    public override void OnDestroy()
    {
        CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Remove(GetDlgType());
        base.OnDestroy();
    }
    #endregion


    #region 버튼
    public void OnClickGet()
    {
        if (m_data == null)
            return;

        // Stops the same mail from being collected twice, even if the button is pressed again.
        if (CSingleton<PostManager_ClientOnly>.Instance.IsGetPost(m_data.Index))
            return;

        // 해다 우편 번호의 보상들을 전부 지급함
        if (m_data.Gem > 0)
        {
            CSingleton<_2048User>.Instance.m_gem.Add(m_data.Gem);
        }
        if (m_data.Gold > 0)
            CSingleton<_2048User>.Instance.m_money.Add(m_data.Gold);

        if (m_data.BOMB_ITEM > 0)
            CSingleton<_2048User>.Instance.AddItemCount(eSAVE_ITEM.BOMB_ITEM, m_data.BOMB_ITEM);

        if (m_data.AUTO_ITEM > 0)
            CSingleton<_2048User>.Instance.AddItemCount(eSAVE_ITEM.AUTO_PLAY_SKILL_ITEM, m_data.AUTO_ITEM);

        if (m_data.UPGRADE_ITEM > 0)
            CSingleton<_2048User>.Instance.AddItemCount(eSAVE_ITEM.UPGRADE_BUILDING_ITEM, m_data.UPGRADE_ITEM);

        if (m_data.GOLD_EXPBUF_ITEM > 0)
            CSingleton<_2048User>.Instance.AddItemCount(eSAVE_ITEM.GOLD_EXP_BUFF_ITEM, m_data.GOLD_EXPBUF_ITEM);

        // 현재 아이템의 끝 인덱스 저장
        CSingleton<PostManager_ClientOnly>.Instance.m_saveReadPost.SetAutoOnly(m_data.Index);
        // The read mark is saved right away, before the dialogs refresh.
        PlayerPrefs.Save();

        // 보상 화면 보여줌
        _2048CashItemResultDlg dlg = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048CASHITEM_RESULT_DLG) as _2048CashItemResultDlg;
        // The result dialog gets the same post data, so it shows the same rewards.
        if (dlg != null)
            dlg.SetData(m_data);
        
        // 뉴 아이템이 체크되어 보이느니 없느니를 갱신함
        MailBoxDlg mailBox = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE._2048MAIL_BOX_DLG) as MailBoxDlg;
        // The list and the notice refresh after the read mark is set, so they no longer count this
        // mail as new.
        if (mailBox != null)
            mailBox.SetList();

        PlayBaseDlg playBase = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE.PLAY_BASE_DLG) as PlayBaseDlg;
        if (playBase != null)
            playBase.SetMailNoti();

        Close();
    }
    #endregion
}
