/*
 * Fills one mail row from a post. Both title labels get the same text, the message is cut to a
 * short preview, and the read state picks which label pair is visible. Clicking opens the mailbox
 * popup with this row's post.
 */
using UnityEngine;
using DG.Tweening;  // 추가.

public class MailBoxSubList : SubDlgBase 
{
    public UILabel m_lbTitle;                   // 제목.
    public UILabel m_lbTitle_unable;            // 제목.
    public UILabel m_lbSubTitle;                // 내용
    public UILabel m_lbSubTitle_unable;         // 내용

    private _2048POST_DATA m_data;              // 우편 데이터.

    public void SetData(_2048POST_DATA data)
    {
        m_data = data;

        m_lbTitle.text = TextManager.Instance.GetText(eTEXT.INTERFASE, data.Post_Title_Key);
        m_lbTitle_unable.text = TextManager.Instance.GetText(eTEXT.INTERFASE, data.Post_Title_Key);

        string strMsg = TextManager.Instance.GetText(eTEXT.INTERFASE, data.MsgKey);
        // Preview example: a 20-character message becomes its first 15 characters plus "...". A
        // message of 10 or 15 characters is shown whole with no ellipsis, and an empty one gives
        // an empty preview.
        int limitLetter = 15;

        if (limitLetter > strMsg.Length)
            limitLetter = strMsg.Length;

        m_lbSubTitle.text = strMsg.Substring(0, limitLetter);
        m_lbSubTitle_unable.text = m_lbSubTitle.text;

        if (limitLetter < strMsg.Length)
        {
            m_lbSubTitle.text += "...";
            m_lbSubTitle_unable.text += "...";
        }

        // 읽은 우편이면.
        if (CSingleton<PostManager_ClientOnly>.Instance.IsGetPost(data.Index))
        {
            // Exactly one label pair is active: the _unable pair when IsGetPost is true for the
            // post index, and the normal pair otherwise.
            m_lbTitle.gameObject.SetActive(false);
            m_lbSubTitle.gameObject.SetActive(false);
            m_lbTitle_unable.gameObject.SetActive(true);
            m_lbSubTitle_unable.gameObject.SetActive(true);
        }
        else
        {
            m_lbTitle.gameObject.SetActive(true);
            m_lbSubTitle.gameObject.SetActive(true);
            m_lbTitle_unable.gameObject.SetActive(false);
            m_lbSubTitle_unable.gameObject.SetActive(false);
        }

    }

    public void OnClick()
    {
        // If the popup fails to load, the click does nothing.
        MailBoxPopupDlg dlg = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048MAILBOX_POPUP_DLG) as MailBoxPopupDlg;       
        if (dlg == null)
            return;

        dlg.SetData(m_data);
    }
}
