/*
 * Lists dungeon stages as rows in a scrolling grid, keyed by stage index. Awake only registers the
 * dialog and caches the grid and scroll view. Rows are built when the dialog becomes active,
 * because DlgManager calls OnActive(true) after loading or reactivating it. Single rows can then
 * be refreshed, or updated with battle characters, by index. On destroy it notifies the bottom
 * menu dialog, if one is registered.
 */
using UnityEngine;
using System.Collections.Generic;

public class DungeonDlg : DlgBase 
{
	public GameObject m_gridObj = null;

	private UIGrid					m_grid = null;
	private UIScrollView			m_scrollView	= null;
	private Dictionary<int, DungeonSubList>	m_subList = new Dictionary<int, DungeonSubList>();
	
	private void Awake()
	{
		InitDlgBase(eDLG_TYPE.DUNGEON_DLG);
		
		m_grid = m_gridObj.GetComponent<UIGrid>();
		m_scrollView = m_gridObj.GetComponent<UIScrollView>();
	}

	/// <summary>
	/// Refreshes and scrolls back to the top each time the dialog is shown; hiding does nothing.
	/// </summary>
	public override void OnActive(bool enable)
	{
		if(enable == false)
			return;

		RefreshSubLit();
		m_scrollView.ResetPosition();
	}
	
	public void RefreshSubLit()
	{
		List<DUNGEON_STAGE> SolList = new List<DUNGEON_STAGE>();

		Dictionary<int, DUNGEON_STAGE> list = CSingleton<DungeonManager>.Instance.GetDungeonStageList();
		
		foreach(DUNGEON_STAGE stage in list.Values)
		{
			SolList.Add(stage);
		}

		// With fewer stages than rows, all rows are dropped and rebuilt. For example, 5 rows and 3
		// stages leads to a clear, then 3 new rows. Otherwise existing rows are updated and
		// missing ones created.
		if(SolList.Count < m_subList.Count)
			ClearSubList();

		for(int i = 0; i < SolList.Count; i++)
		{
			SetList(SolList[i].Index, SolList[i]);
		}

		m_grid.Reposition();
	}

	public void ClearSubList()
	{
		foreach(DungeonSubList subList in m_subList.Values)
		{
			// Detached before Destroy so the Reposition in the same frame does not lay out rows
			// that are about to be removed.
			subList.gameObject.transform.parent = null;
			Destroy(subList.gameObject);
		}
		m_subList.Clear();
	}

	public void RefreshSubLit(int index)
	{
		// Skipped while hidden; OnActive rebuilds everything when the dialog is shown again.
		if(gameObject.activeSelf == false)
			return;

		Dictionary<int, DUNGEON_STAGE> list = CSingleton<DungeonManager>.Instance.GetDungeonStageList();
		
		// Indexes unknown to DungeonManager are ignored.
		if(list.ContainsKey(index) == false)
			return;
		
		SetList(index, list[index]);
	}
	
	public void SetList(int index, DUNGEON_STAGE stage)
	{
		DungeonSubList subList = null;
		// Creates the row on first use of an index and reuses it after that. If the prefab fails
		// to load, no row is made for that index.
		if(m_subList.ContainsKey(index) == false)
		{
			GameObject obj = Resources.Load("Object/Dlg/DungeonSubList") as GameObject;
			if(obj == null)
				return;
			
			GameObject temp = GameObject.Instantiate(obj) as GameObject;
			temp.transform.parent = m_gridObj.transform;
			// Reparenting keeps the world scale, so the local scale is reset to match the grid.
			temp.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			subList = temp.GetComponent<DungeonSubList>();
			m_subList.Add(index, subList);
		}
		else
		{
			subList = m_subList[index];
		}

		subList.SetBaseData(stage);
	}
	
	public void UpdateList(int index, Dictionary<long, BattleChar> playerChar, Dictionary<long, BattleChar> enemyChar)
	{
		// Nothing happens if no row exists for the index.
		if(m_subList.ContainsKey(index) == false)
			return;
		m_subList[index].UpdateInfo(playerChar, enemyChar);
	}
	
	public override void OnDestroy()
	{
		base.OnDestroy();
		
		// 버튼 디스 플레이 소환 감지
		BottomMenuDlg dlg = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE.BOTTOM_MENU_DLG) as BottomMenuDlg;
		if(dlg!= null)
			dlg.SetButtonDisable();
	}
}
