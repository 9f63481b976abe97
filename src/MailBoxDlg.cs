/*
 * Shows the client-side mail from PostManager_ClientOnly as one MailBoxSubList row per post, each
 * created from a prefab under m_gridObj. Awake turns on back-key closing, adds the dialog type to
 * the grid manager's open-dialog set (OnDestroy removes it), and builds the list with SetList.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections; // 추가.

//--------------------------------------------------------------------------------------
//--------------------------------------------------------------------------------------
// CMailBoxDlg.
//--------------------------------------------------------------------------------------
//--------------------------------------------------------------------------------------
public class MailBoxDlg : DlgBase
{
    public GameObject m_gridObj; // 그리드.

    private UIGrid m_grid;      // 그리드.
    private UIScrollView m_scrollView;
    private List<MailBoxSubList> m_subList = new List<MailBoxSubList>();     // 목록.
    //--------------------------------------------------------------------------------------
    //--------------------------------------------------------------------------------------
    public void Awake()
    {
        m_bBackKeyClose = true;
        InitDlgBase(eDLG_TYPE._2048MAIL_BOX_DLG, DLG_POSITION.MIDDLE);
        CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Add(GetDlgType());

        m_grid = m_gridObj.GetComponent<UIGrid>();
        m_scrollView = m_gridObj.GetComponent<UIScrollView>();

        SetList();
    }
    //--------------------------------------------------------------------------------------
    //--------------------------------------------------------------------------------------
    public void SetList()
    {
        // Old rows are cleared first, so if the prefab fails to load the dialog is left with an
        // empty list.
        ClearSubList();

        GameObject subObj = Resources.Load("Object/Dlg/2048/MailSubList") as GameObject;

        // 서브 오브젝트를 읽어올 수 없을경우 종료.
        if (subObj == null)
            return;

        List<_2048POST_DATA> datas = CSingleton<PostManager_ClientOnly>.Instance.GetList();

        foreach (_2048POST_DATA data in datas)
        {
            GameObject createObj = (GameObject)Instantiate(subObj);
            createObj.transform.parent = m_gridObj.transform;
            // Setting the parent keeps the world scale, so the local scale is reset to 1 to fit
            // the grid.
            createObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            MailBoxSubList subList = createObj.GetComponent<MailBoxSubList>();
            subList.SetData(data);

            m_subList.Add(subList);
        }

        // Layout and scroll reset run only after every row exists, so the view starts at the
        // beginning of the full list.
        m_grid.Reposition();
        m_scrollView.ResetPosition();
    }

    public void ClearSubList()
    {
        for (int i = 0; i < m_subList.Count; ++i)
        {
            // Detached before Destroy, which waits until the end of the frame, so a rebuild in the
            // same frame doesn't lay out the old rows.
            m_subList[i].gameObject.transform.parent = null;
            Destroy(m_subList[i].gameObject);
        }

        m_subList.Clear();
    }

    public override void OnDestroy()
    {
        CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Remove(GetDlgType());
        base.OnDestroy();
    }
}
