/*
 * Shows one row per soldier in a scrolling grid and a label of soldier count over the hire limit.
 * Awake registers the dialog, takes the grid and scroll view from the grid object, then calls
 * RefreshSubLit. RefreshSubLit creates or updates rows through SetSolList and destroys rows whose
 * soldier is gone. Rows are kept in m_subList keyed by soldier ID, so a soldier has at most one
 * row.
 */
using UnityEngine;
using System.Collections.Generic;

public class BarrackDlg : DlgBase 
{
	public GameObject m_gridObj = null;
	public UILabel m_lbSoldierCount = null;
	
	private UIGrid					m_grid = null;
	private UIScrollView			m_scrollView = null;
	/// <summary>
	/// Row per soldier ID. A soldier whose row prefab failed to load has no entry, so the next
	/// refresh tries to load it again.
	/// </summary>
	private Dictionary<long, BarrackSubList> m_subList = new Dictionary<long, BarrackSubList>();
	
	private void Awake()
	{
		InitDlgBase(eDLG_TYPE.BARRACK_DLG);

		m_grid = m_gridObj.GetComponent<UIGrid>();
		m_scrollView = m_gridObj.GetComponent<UIScrollView>();
		RefreshSubLit();
	}
	
	public void RefreshSubLit()
	{
		// Label reads as current count over limit, e.g. 3 soldiers with a limit of 10 shows
		// "3/10".
		m_lbSoldierCount.text = string.Format("{0}/{1}", CSingleton<CharManager>.Instance.GetSoldierListCount(), CSingleton<PlayerRepository>.Instance.GetMaxEmployConut());
		
		Dictionary<long, CharBase> SolList = CSingleton<CharManager>.Instance.GetSoldierList();

		foreach(KeyValuePair<long, CharBase> pair in SolList)
			SetSolList(pair.Key, pair.Value);
		
		// Walks a copy because removing from a dictionary while enumerating it throws. Example:
		// soldiers {1,2,3} and rows {2,4}. Rows 1 and 3 were just created, row 2 was updated, and
		// row 4 is destroyed here.
		foreach(KeyValuePair<long, BarrackSubList> pair in new List<KeyValuePair<long, BarrackSubList>>(m_subList))
		{
			if(SolList.ContainsKey(pair.Key) == false)
			{
				// Detached first because Destroy only takes effect at the end of the frame.
				// Without this, the Reposition below would still lay out the dead row.
				pair.Value.gameObject.transform.parent = null;
				Destroy(pair.Value.gameObject);
				m_subList.Remove(pair.Key);
			}
		}
		
		m_grid.Reposition();
		m_scrollView.ResetPosition();
	}
	
	public void SetSolList(long charID, CharBase charBase)
	{
		BarrackSubList subList = null;
		if(m_subList.ContainsKey(charID) == false)
		{
			GameObject obj = Resources.Load("Object/Dlg/BarrackSubList") as GameObject;
			if(obj == null)
				return;

			GameObject temp = GameObject.Instantiate(obj) as GameObject;
			temp.transform.parent = m_gridObj.transform;
			// Reparenting keeps the world scale, so the local scale is reset to match the grid.
			temp.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			subList = temp.GetComponent<BarrackSubList>();
			m_subList.Add(charID, subList);
		}
		else
		{
			subList = m_subList[charID];
		}
		
		subList.SetBaseData(charID, charBase);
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
