using UnityEngine;
using System.Collections;  // 추가

public class MessageBoxDlg : DlgBase
{
    /// <summary>
    /// The callback receives the object that was passed with it to SetMode.
    /// </summary>
    public delegate void OnClickEvent(object data);  // 버튼 클릭 딜리게이트

    // 버튼 여러개를 세팅
    public GameObject[] m_buttonMode = new GameObject[3];

    public UILabel m_lbOK;         // 버튼 텍스트.
    public UILabel m_lbYes;        // 버튼 텍스트.
    public UILabel m_lbNo;         // 버튼 텍스트.
    public UILabel m_lbOne;        // 버튼 텍스트.
    public UILabel m_lbTwo;        // 버튼 텍스트.
    public UILabel m_lbCancel;     // 버튼 텍스트.
    public UILabel m_lbTitle;      // 메시지 내용.
    public UILabel m_lbNotify;     // 메시지 내용.

    private OnClickEvent m_onClickEventOk_Yes;   // 버튼 키.
    private OnClickEvent m_onClickEventNo;       // 버튼 키.
    private OnClickEvent m_onClickEventCancel;   // 버튼 키.
    private System.Object m_objOkObject = null;  // 콜백에서 넘겨받을 object
    private System.Object m_objNoObject = null;  // 콜백에서 넘겨받을 object
    private System.Object m_objCancelObject = null;  // 콜백에서 넘겨받을 object

    void Awake()
    {
        InitDlgBase(eDLG_TYPE.MESSAGEBOX_DLG, DLG_POSITION.MIDDLE);
        CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Add(GetDlgType());
    }

    /// <summary>
    /// message box 버튼을 설정한다.
    /// </summary>
    public void SetActive(eMESSAGE_BOX_TYPE type)
    {
        // 일단 모두 비활성화
        for (int i = 0; i < (int)m_buttonMode.Length; i++)
        {
            m_buttonMode[i].gameObject.SetActive(false);
        }

        // 원하는 모드만 활성
        m_buttonMode[(int)type].gameObject.SetActive(true);
    }

    /// <summary>
    /// 메세지 박스 버튼 세팅(콜백을 지원한다)
    /// </summary>
    public void SetMode(eMESSAGE_BOX_TYPE type, OnClickEvent ok_yesDelegete = null, object okObjData = null,
        OnClickEvent noDelegate = null, object noObjData = null, OnClickEvent cancelDelegate = null, object cancelObjData = null)
    {
        // 들어온 값에 따른다
        SetActive(type);

        // Only the callbacks for the chosen type are assigned. Others keep values from an earlier
        // SetMode on this instance, e.g. OK after YES_NO keeps the old No callback.
        if (type == eMESSAGE_BOX_TYPE.OK)
        {
            m_onClickEventOk_Yes = ok_yesDelegete;
            m_objOkObject = okObjData;
        }
        else if (type == eMESSAGE_BOX_TYPE.YES_NO)
        {
            m_onClickEventOk_Yes = ok_yesDelegete;
            m_onClickEventNo = noDelegate;
            m_objOkObject = okObjData;
            m_objNoObject = noObjData;
        }
        else if (type == eMESSAGE_BOX_TYPE.FIRST_SECOND_CANCEL)
        {
            m_onClickEventOk_Yes = ok_yesDelegete;
            m_onClickEventNo = noDelegate;
            m_onClickEventCancel = cancelDelegate;
            m_objOkObject = okObjData;
            m_objNoObject = noObjData;
            m_objCancelObject = cancelObjData;
        }
    }

    public void SetTitle(string str)
    {
        m_lbTitle.text = str;
    }
    
    public void SetNotify(string str)
    {
        m_lbNotify.text = str;
    }

    /// <summary>
    /// ok 버튼의 텍스트를 바꿈
    /// </summary>
    public void SetOkButtonText(string yes)
    {
        m_lbOK.text = yes;
    }

    /// <summary>
    /// 버튼의 텍스트를 바꿈
    /// </summary>
    public void SetYesNoButtonText(string yes, string no)
    {
        m_lbYes.text = yes;
        m_lbNo.text = no;
    }

    /// <summary>
    /// 버튼의 텍스트를 바꿈
    /// </summary>
    public void SetThreeButtonText(string first, string second, string third)
    {
        m_lbOne.text = first;
        m_lbTwo.text = second;
        m_lbCancel.text = third;
    }

    /// <summary>
    /// Serves both the OK and the Yes buttons. The callback runs before Close, so it can still use
    /// this dialog.
    /// </summary>
    public void OnClickYes()
    {
        // 콜백을 실행
        if (m_onClickEventOk_Yes != null)
            m_onClickEventOk_Yes(m_objOkObject);

        Close();
    }

    public void OnClickNo()
    {
        // 콜백을 실행
        if (m_onClickEventNo != null)
            m_onClickEventNo(m_objNoObject);

        Close();
    }

    public void OnClickCancel()
    {
        // 콜백을 실행
        if (m_onClickEventCancel != null)
            m_onClickEventCancel(m_objCancelObject);

        Close();
    }
    
    public override void OnDestroy()
    {
        CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Remove(GetDlgType());
        base.OnDestroy();
    }
}
