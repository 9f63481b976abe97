/*
 * Lists the building levels for the current stage, from a prefab loaded out of Resources. It stops
 * at the map's Max_Wonder, and each entry shows its tile image only if the player's best block for
 * the map has reached that tile value. The dialog registers in the grid manager's open-dialog set
 * while it exists.
 */
using UnityEngine;
using System.Collections.Generic;

public class _2048BlockListDlg : DlgBase {
    public GameObject m_gridObj;
    private UIGrid m_grid;
    private UIScrollView m_scrollView;

    private List<_2048BlockSubList> m_subList = new List<_2048BlockSubList>();

    #region 초기화
    public void Awake()
    {
        m_bBackKeyClose = true;
        InitDlgBase(eDLG_TYPE._2048BLOCK_LIST_DLG, DLG_POSITION.MIDDLE);

        CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Add(GetDlgType());
        m_grid = m_gridObj.GetComponent<UIGrid>();
        m_scrollView = m_gridObj.GetComponent<UIScrollView>();
        SetList();
    }
    #endregion

    #region 리스트 셋팅
    /// <summary>
    /// Rebuilds the whole list on every call. If the prefab is missing, the list stays empty.
    /// </summary>
    public void SetList()
    {
        ClearSubList();

        GameObject subObj = Resources.Load("Object/Dlg/2048/BlockDicSubList") as GameObject;
        if (subObj == null)
            return;

        _2048_MAP_INFO mapInfo = CSingleton<_2048MapManager>.Instance.m_curStageMapInfo;

        // 최고 블록
        int lastBlock = CSingleton<_2048User>.Instance.GetLastBlock(mapInfo.Map_Code);
        // A best block of zero or less is treated as 2, so the first tile still counts as reached.
        if (lastBlock <= 0)
            lastBlock = 2;

        // 스테이지 별 데이타 추가.                

        Dictionary<int, _2048_BUILDING_INFO> buildingDataList = CSingleton<_2048MapManager>.Instance.GetBuildingDataList();
        foreach (_2048_BUILDING_INFO data in buildingDataList.Values)
        {
            // Levels above Max_Wonder are left out.
            if (data.Level > mapInfo.Max_Wonder)
                continue;

            GameObject addObj = Instantiate(subObj);
            addObj.transform.parent = m_gridObj.transform;
            addObj.transform.localScale = new Vector3(1f, 1f, 1f);

            _2048BlockSubList subScript = addObj.GetComponent<_2048BlockSubList>();
            // For example, with a best block of 64, entries with tile values 32 and 64 show their
            // image and 128 does not.
            subScript.SetData(data, lastBlock >= data.TileValue);

            m_subList.Add(subScript);
        }


        m_grid.Reposition();
        m_scrollView.ResetPosition();
    }

    public void ClearSubList()
    {
        for (int a = 0; a < m_subList.Count; a++ )
        {
            // Destroy takes effect at the end of the frame, so each entry is taken out of the grid
            // first. This keeps Reposition in SetList from counting old entries.
            m_subList[a].gameObject.transform.parent = null;
            Destroy(m_subList[a].gameObject);
        }
        m_subList.Clear();
    }        
    #endregion

    #region 제거
    public override void OnDestroy()
    {
        CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Remove(GetDlgType());
        base.OnDestroy();
    }
    #endregion
}
