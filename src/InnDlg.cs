/*
 * Lists the soldiers SolEmployManager currently offers for hire, with one InnSubList row per slot
 * index, in a grid and scroll view under m_gridObj. RefreshSubLit rebuilds every row from the
 * manager's list and repositions the grid. It runs in Awake, after a paid refresh, and when an
 * InnSubList row hires a soldier. Destroying the dialog calls SetButtonDisable on the bottom menu
 * dialog if that dialog is open.
 */
using System.Collections.Generic;
using UnityEngine;

public class InnDlg : DlgBase
{
    public GameObject m_gridObj;      // 영입가능한 군인 목록이 나오는 그리드.
    public UILabel m_lbRefreshGold;   // 새로고치는 비용.

    private UIGrid m_grid;                                 // UI그리드.
    private UIScrollView m_scrollView;                     // 스크롤뷰.
    /// <summary>
    /// Keyed by the manager's slot index, so each slot maps to at most one row.
    /// </summary>
    private Dictionary<int, InnSubList> m_innSubList = new Dictionary<int, InnSubList>(); // 영입가능한 군인 목록들.

    //--------------------------------------------------------------------------------------
    //--------------------------------------------------------------------------------------
    void Awake()
    {
        InitDlgBase(eDLG_TYPE.INN_DLG, DLG_POSITION.MIDDLE);

        m_grid = m_gridObj.GetComponent<UIGrid>();

        // The refresh price label is set only here, so a later change to REFRESH_COST_GEM shows
        // only after the dialog is reopened.
        m_lbRefreshGold.text = CSingleton<SolEmployManager>.Instance.REFRESH_COST_GEM.ToString();

        RefreshSubLit();

        // The scroll view is reset after the rows are built so it starts from its initial position
        // over the filled grid.
        m_scrollView = m_gridObj.GetComponent<UIScrollView>();
        m_scrollView.ResetPosition();
    }
    //--------------------------------------------------------------------------------------
    //--------------------------------------------------------------------------------------
    // 영입가능한 군인 목록을 지움.
    public void ClearSubList()
    {
        // Each row is detached before Destroy because Unity destroys objects only at the end of
        // the frame. Detaching removes them from the grid's children at once, so a Reposition in
        // the same frame ignores them.
        foreach (KeyValuePair<int, InnSubList> pair in m_innSubList)
        {
            pair.Value.transform.parent = null;
            Destroy(pair.Value.gameObject);
        }

        m_innSubList.Clear();
    }
    //--------------------------------------------------------------------------------------
    //--------------------------------------------------------------------------------------
    // 영입 가능한 군인 목록을 세팅함.
    public void SetCanEmployList(int index, CharBase charBase)
    {
        InnSubList subList = null;

        // A row is created from the InnSubList prefab only for a new index; an existing index
        // reuses its row and only its data is replaced. If the prefab can't be loaded, nothing is
        // added for that index.
        if (!m_innSubList.ContainsKey(index))
        {
            GameObject subObj = Resources.Load("Object/Dlg/InnSubList") as GameObject;

            // 서브 오브젝트를 읽어올 수 없을경우 종료
            if (subObj == null)
                return;

            GameObject createObj = (GameObject)Instantiate(subObj);
            createObj.transform.parent = m_gridObj.transform;
            // Setting the parent keeps the world scale, so the local scale is reset to 1 to fit
            // the grid.
            createObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            subList = createObj.GetComponent<InnSubList>();
            m_innSubList.Add(index, subList);
        }
        else
        {
            subList = m_innSubList[index];
        }

        subList.SetBaseData(index, charBase);
    }
    //--------------------------------------------------------------------------------------
    //--------------------------------------------------------------------------------------
    // 리스트를 새로고침함.
    public void RefreshSubLit()
    {
        ClearSubList();

        Dictionary<int, CharBase> canEmployList = CSingleton<SolEmployManager>.Instance.GetCanEmployList();

        // Slots run from 0 to MAX_EMPLOY_LIST_COUNT minus one; entries in the manager's list
        // outside that range get no row.
        for (int i = 0; i < CSingleton<SolEmployManager>.Instance.MAX_EMPLOY_LIST_COUNT; ++i)
        {
            if (!canEmployList.ContainsKey(i))
            {
                if (m_innSubList.ContainsKey(i))
                {
                    m_innSubList[i].gameObject.transform.parent = null;
                    Destroy(m_innSubList[i].gameObject);
                }

                m_innSubList.Remove(i);
            }
            else
            {
                CharBase data = canEmployList[i];
                SetCanEmployList(i, data);
            }
        }

        // Reposition runs once after all rows are added, so gaps left by empty slots close up.
        m_grid.Reposition();
    }
    //--------------------------------------------------------------------------------------
    //--------------------------------------------------------------------------------------
    // 갱신 버튼 클릭
    public void OnClickRefresh()
    {
        // AddGem with the negated cost pays for the refresh. A false return stops here and leaves
        // both the manager's list and the rows unchanged.
        if (CSingleton<PlayerRepository>.Instance.AddGem(-CSingleton<SolEmployManager>.Instance.REFRESH_COST_GEM) == false)
            return;

        // The manager regenerates its list first, and then the rows are rebuilt from it.
        CSingleton<SolEmployManager>.Instance.RefleshCanEmployList();
        RefreshSubLit();
    }
    //--------------------------------------------------------------------------------------
    //--------------------------------------------------------------------------------------
    public override void OnDestroy()
    {
        base.OnDestroy();

        BottomMenuDlg bottomMenuDlg = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE.BOTTOM_MENU_DLG) as BottomMenuDlg;
        if (bottomMenuDlg != null)
        {
            bottomMenuDlg.SetButtonDisable();
        }
    }
}
