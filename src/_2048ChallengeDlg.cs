/*
 * Lists challenges in two tabs, repeat and one-time, inside a grid that is rebuilt from a loaded
 * prefab whenever a tab is chosen. m_tapNum maps each mode to a button index, so the tab buttons
 * and notification icons line up. SetTap swaps the active and inactive buttons and calls SetList.
 * SetList destroys the old rows, builds one row per challenge through AddList, then repositions
 * the grid and resets scrolling. Awake registers the dialog in the grid manager's open-dialog set,
 * and OnDestroy undoes that.
 */
using UnityEngine;
using System.Collections.Generic;

public class _2048ChallengeDlg : DlgBase
{
	public GameObject m_gridObj;
	UIGrid m_grid;
	UIScrollView m_scrollView;
	public UIButton[] m_btTap			= new UIButton[2];
	public UIButton[] m_btTapActive		= new UIButton[2];
	public GameObject[] m_btNoti_Icon	= new GameObject[2];

	List<_2048ChallengeSubList> m_subList = new List<_2048ChallengeSubList>();

	/// <summary>
	/// Filled in Awake before the first SetTap, which indexes it. A mode not added here would throw
	/// in SetTap or SetNoti.
	/// </summary>
	private Dictionary<eCHALLENGE_MODE, int> m_tapNum = new Dictionary<eCHALLENGE_MODE,int>(); 

	void Awake()
	{
		InitDlgBase( eDLG_TYPE._2048CHALLENGE_DLG, DLG_POSITION.MIDDLE );

		m_grid = m_gridObj.GetComponent<UIGrid>();
		m_scrollView = m_gridObj.GetComponent<UIScrollView>();

		CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Add( GetDlgType() );

		m_tapNum.Add( eCHALLENGE_MODE.REPEAT, 0 );
		m_tapNum.Add( eCHALLENGE_MODE.ONE, 1 );

		SetTap( eCHALLENGE_MODE.REPEAT );

		// These icons are hidden here, but SetNoti then sets each one from reward availability, so
		// their final state comes from SetNoti.
		for ( int i = 0; i < m_btNoti_Icon.Length; i++ )
		{
			m_btNoti_Icon[i].gameObject.SetActive( false );
		}

		SetNoti();
	}

	public void SetNoti()
	{
		bool isNot = CSingleton<_2048ChallengeManager>.Instance.IsCanGetReward( eCHALLENGE_MODE.REPEAT );
		m_btNoti_Icon[m_tapNum[eCHALLENGE_MODE.REPEAT]].SetActive( CSingleton<_2048ChallengeManager>.Instance.IsCanGetReward( eCHALLENGE_MODE.REPEAT ) );
		m_btNoti_Icon[m_tapNum[eCHALLENGE_MODE.ONE]].SetActive( CSingleton<_2048ChallengeManager>.Instance.IsCanGetReward( eCHALLENGE_MODE.ONE ) );
	}

	public void SetTap( eCHALLENGE_MODE eMode )
	{
		int intMode = m_tapNum[eMode];
		for ( int i = 0; i < m_btTap.Length; i++ )
		{
			if ( i == intMode )
				m_btTap[i].gameObject.SetActive( false );
			else
				m_btTap[i].gameObject.SetActive( true );
		}

		for ( int i = 0; i < m_btTapActive.Length; i++ )
		{
			if ( i == intMode )
				m_btTapActive[i].gameObject.SetActive( true );
			else
				m_btTapActive[i].gameObject.SetActive( false );
		}

		SetList( eMode );
	}

	public void ClearSubList()
	{
		for ( int i = 0; i < m_subList.Count; i++ )
		{
			// Detaching before Destroy takes the row out of the grid at once. Destroy only takes
			// effect later in the frame, so without the detach the following Reposition would
			// still lay out dying rows.
			m_subList[i].gameObject.transform.parent = null;
			Destroy( m_subList[i].gameObject );
		}

		m_subList.Clear();
	}

	public void SetList( eCHALLENGE_MODE eMode )
	{
		// If the prefab fails to load, the method returns before clearing, so the old rows stay on
		// screen.
		GameObject subListObjPrefab = Resources.Load( "Object/Dlg/2048/ChallengeSubList" ) as GameObject;
		if ( null == subListObjPrefab )
			return;

		ClearSubList();

		List<_2048CHALLENGE_INFO> list = null;
		if ( eMode == eCHALLENGE_MODE.ONE )
		{
			list = CSingleton<_2048ChallengeManager>.Instance.m_listOneChallengeData.GetList();
		}
		else if ( eMode == eCHALLENGE_MODE.REPEAT )
		{
			// Repeat challenges are read from the collection's Values and copied into a list in
			// its enumeration order.
			list = new List<_2048CHALLENGE_INFO>();

			foreach ( _2048CHALLENGE_INFO value in CSingleton<_2048ChallengeManager>.Instance.m_listRepeatChallengeData.Values )
			{
				list.Add( value );
			}
		}

		if ( null == list )
			return;

		foreach ( _2048CHALLENGE_INFO data in list )
		{
			AddList( subListObjPrefab, data );
		}

		m_grid.Reposition();
		m_scrollView.ResetPosition();
	}

	public void AddList( GameObject subListObjPrefab, _2048CHALLENGE_INFO data )
	{
		if ( data.Mode == eCHALLENGE_MODE.ONE )
		{	
			//보상을 받지 않아서 다음번에 도전해야하는 챌린지가 하나만 제공 한다.
			int nextGrade = CSingleton<_2048ChallengeManager>.Instance.m_oneChallangeGotGrade.Get( (int)data.Type ) + 1;
			// One-time challenges show only the grade after the last one claimed. With grade 2
			// claimed, nextGrade is 3 and only the grade-3 row is added. If IsMaxOne returns true
			// for that type and grade, every grade of the type passes this filter.
			if ( nextGrade != data.Challenges_Grade && false == CSingleton<_2048ChallengeManager>.Instance.IsMaxOne( data.Type, nextGrade ) )
			{	
				return;
			}
		}

		GameObject subListObj = GameObject.Instantiate( subListObjPrefab );

		// The parent is set before the scale reset because reparenting through transform.parent
		// keeps the world scale, which would otherwise change the local scale.
		subListObj.transform.parent = m_gridObj.transform;
		subListObj.transform.localScale = new Vector3( 1, 1, 1 );

		_2048ChallengeSubList script = subListObj.GetComponent<_2048ChallengeSubList>();
		
		script.SetData( data );

		m_subList.Add( script );
	}


	public override void OnDestroy()
	{
		CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Remove( GetDlgType() );

		base.OnDestroy();
	}

	public void OnClickTapRepeat()
	{
		SetTap( eCHALLENGE_MODE.REPEAT );
	}

	public void OnClickTapOne()
	{
		SetTap( eCHALLENGE_MODE.ONE );
	}

}
