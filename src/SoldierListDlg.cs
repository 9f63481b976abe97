/*
 * Builds a scrollable grid with one row per soldier from the character manager. Rows are reused by
 * character id, and rows for soldiers no longer in the manager are destroyed. In dungeon-insert
 * mode, soldiers already placed in a battle room grid are skipped. Choosing a row adds that
 * soldier to the battle room set by SetDungeonIndex and closes the list.
 */
using UnityEngine;
using System.Collections.Generic;


public class SoldierListDlg : DlgBase {

	public GameObject m_gridObj;
	UIGrid m_grid;
	UIScrollView m_scrollView;
	UIPanel m_gridPanel;

	eOPEN_TYPE				m_type;


	int m_dungeonIndex;


	/// <summary>
	/// Maps each character id to its row; kept across refreshes so rows can be reused.
	/// </summary>
	Dictionary<long, SoldierSubList> m_subList = new Dictionary<long, SoldierSubList>();


	void Awake () {

		InitDlgBase(eDLG_TYPE.SOLDIER_LIST_DLG, DLG_POSITION.MIDDLE);
		m_grid = m_gridObj.GetComponent<UIGrid>();
		m_scrollView = m_gridObj.GetComponent<UIScrollView>();
		m_gridPanel = m_gridObj.GetComponent<UIPanel>();
	}

	public void RefreshSubLit(eOPEN_TYPE type)
	{
		this.m_type = type;

		Dictionary<long, CharBase> DicSoldierList = CSingleton<CharManager>.Instance.GetSoldierList();
		foreach (KeyValuePair<long, CharBase> pair in DicSoldierList)
		{

			if( IsLimitChar(pair.Value) )
			{
				continue;
			}

			SetSolList(pair.Key, pair.Value);
		
		}

		//빠져있는 SoldierSubList 삭제
		List<long> removeKeys = new List<long>();
		foreach (KeyValuePair<long, SoldierSubList> pair in m_subList)
		{
			// Removes a row only when its soldier is gone from the manager's list; a soldier
			// skipped by IsLimitChar keeps any row it already has.
			if( !DicSoldierList.ContainsKey( pair.Key ) )
			{
				// Detaches the row first because Destroy takes effect at the end of the frame, and
				// Reposition below would otherwise still count it.
				pair.Value.gameObject.transform.parent = null;
				Destroy ( pair.Value.gameObject );
				removeKeys.Add( pair.Key );
			}
		}

		// Keys are gathered first because a dictionary cannot change while it is being enumerated.
		foreach (long key in removeKeys)
		{
			m_subList.Remove( key );
		}
			

		m_grid.Reposition();
		m_scrollView.ResetPosition();
	}

	public void SetSolList(long charID, CharBase charBase)
	{

		SoldierSubList soldierSubList = null;
	
		if ( !m_subList.ContainsKey(charID) ) 
		{
			GameObject sourceObject = Resources.Load ("Object/Dlg/Soldier/SoldierSubList") as GameObject;
			// If the prefab fails to load, this soldier gets no row.
			if( sourceObject == null ) {
				return;
			}
			
			GameObject Go = (GameObject)GameObject.Instantiate(sourceObject);
			Go.transform.parent = m_gridObj.transform;
			Go.transform.localScale = new Vector3(1f, 1f, 1f);
			
			UIPanel goPanel = Go.GetComponent<UIPanel>();
			goPanel.depth = m_gridPanel.depth;
			
			soldierSubList = Go.GetComponent<SoldierSubList>();
			
			m_subList.Add( charID, soldierSubList );
		}
		else 
		{
			soldierSubList = m_subList [ charID ];
		}
		
		soldierSubList.SetBaseData(charID, charBase);
		
		
	}

	public void SetDungeonIndex(int index)
	{

		m_dungeonIndex = index;
	}

	//이미 리스트에 있어서 추가 할 수 없는 케릭터인지 체크 하기.
	public bool IsLimitChar(CharBase charBase)
	{
		if( m_type == eOPEN_TYPE.CAN_INSERT_DUNGEON)
		{
			// A soldier is limited when its UI already refers to a battle room grid.
			return ( charBase.m_charUI.m_battleRoomBase_Grid != null );
		}

		return false;
	}
	
	public void OnClickSelect(CharBase charBase)
	{
		if (m_type == eOPEN_TYPE.CAN_INSERT_DUNGEON)
		{
			DungeonBattleRoom_Grid dungeonRoom = CSingleton<DungeonManager>.Instance.GetBattleRoom(m_dungeonIndex);
			if (dungeonRoom == null)
			{
				return;
			}

			dungeonRoom.AddSoldier(charBase, 0, 0);

			// Closes only after the room is found; with no room, the choice is ignored and the
			// list stays open.
			this.Close();
		}

	}

}
