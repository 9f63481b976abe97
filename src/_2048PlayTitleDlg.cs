/*
 * Player title list dialog. Awake shows the player's population and current title with its
 * spaceship art, then builds one row for each entry in the title manager's list. SetList loads the
 * row prefab from Resources, places each copy under m_gridObj, fills it through
 * _2048PlayTitleSubList.SetData and keeps it in m_subList, then lays out the grid and resets the
 * scroll view. ClearSubList destroys those rows. The dialog type is registered with the grid
 * manager while the dialog exists.
 */
using UnityEngine;
using System.Collections.Generic;

public class _2048PlayTitleDlg : DlgBase
{
    public UISprite     m_spSpaceShipBG;
    public UILabel      m_lbPopulation;
    public UILabel      m_lbTitleName;
    public GameObject   m_gridObj;

    UIGrid          m_grid;
    UIScrollView    m_scrollView;

    private List<_2048PlayTitleSubList> m_subList = new List<_2048PlayTitleSubList>();

    void Awake()
    {
        m_bBackKeyClose = true;
        InitDlgBase(eDLG_TYPE._2048PLAYER_TITLE_DLG, DLG_POSITION.MIDDLE);
        CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Add(GetDlgType());

        // Both components are taken from the same m_gridObj that receives the rows.
        m_grid = m_gridObj.GetComponent<UIGrid>();
        m_scrollView = m_gridObj.GetComponent<UIScrollView>();
        m_lbPopulation.text = StringTool.GetCommaNum(CSingleton<_2048User>.Instance.m_totalPopulation.Get());

        _2048TITLE_INFO titleData = CSingleton<_2048TitleManager>.Instance.GetTitleInfoData(CSingleton<_2048User>.Instance.GetTitleLevel());
        if (titleData != null)
        {
            _2048DlgUIValueSet.SetSpaceShip(m_spSpaceShipBG, titleData.IconName);
            m_lbTitleName.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, titleData.Title_TextKey);
        }else
        {
            m_lbTitleName.text = string.Empty;
        }

        SetList();
    }

    public void SetList() 
    {
        GameObject subListObj = Resources.Load("Object/Dlg/2048/PlayTitleSubList") as GameObject;
        // If the prefab cannot be loaded, no rows are built and the grid is not repositioned.
        if (subListObj == null)
            return;

        Dictionary<int, _2048TITLE_INFO> titleList = CSingleton<_2048TitleManager>.Instance.GetTileList();
        // Rows follow the dictionary's enumeration order; nothing here sorts them by key.
        foreach (_2048TITLE_INFO data in titleList.Values)
        {
            GameObject obj = Instantiate(subListObj) as GameObject;
            obj.transform.parent = m_gridObj.transform;
            // Reparenting keeps the world transform, so local scale is reset to give each row its
            // prefab size under the grid.
            obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            _2048PlayTitleSubList subList = obj.GetComponent<_2048PlayTitleSubList>();
            subList.SetData(data);

            m_subList.Add(subList);
        }

        // Runs once after all rows are added, so the grid is laid out a single time and the scroll
        // view returns to its starting position.
        m_grid.Reposition();
        m_scrollView.ResetPosition();
    }

    public void ClearSubList() 
    {
        for (int i = 0; i < m_subList.Count; i++)
        {
            // Detached before Destroy, which only takes effect at the end of the frame, so a
            // reposition in the same frame no longer sees these rows.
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
