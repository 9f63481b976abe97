/*
 * Shows the star-goal reward for one map and lets the player claim it once. SetMapInfo must be
 * called before SetStarCount, because SetStarCount reads the stored map index to check whether the
 * reward was already saved. The claim handler credits coins and gems, records the map, refreshes
 * the world map's reward button and opens a result dialog.
 */
using UnityEngine;

public class _2048StarResultDlg : DlgBase
{
	public UILabel	m_lbRewardGem;
	public UILabel	m_lbRewardGold;

	public UILabel	m_lbStarCount;
	public UILabel	m_lbCommant;

	public GameObject	m_btOk;
	public GameObject	m_btOk_off;

	//----------------------------------------------------
	private _2048_MAP_INFO	m_mapInfo;

	private int				m_curStarCount = 0;
	private int				m_rewardStarCount = 0;

	//----------------------------------------------------
	public void Awake()
	{
		InitDlgBase( eDLG_TYPE._2028STAR_RESULT_DLG, DLG_POSITION.MIDDLE );

		// The OK button and the comment label stay hidden until SetStarCount decides their state.
		m_btOk.SetActive( false );
		m_lbCommant.gameObject.SetActive( false );
	}

	public void SetMapInfo( _2048_MAP_INFO info )
	{
		m_mapInfo = info;

		m_lbRewardGem.text = StringTool.GetCommaNum( info.Reward_Star_Gem );
		m_lbRewardGold.text= StringTool.GetCommaNum( info.Reward_Star_Coin);
	}

	public void		SetStarCount( int curCount, int rewardCount )
	{
		m_curStarCount = curCount;
		m_rewardStarCount = rewardCount;

		m_lbStarCount.text = curCount.ToString() + " / " + rewardCount.ToString();

		m_lbCommant.gameObject.SetActive( m_rewardStarCount > m_curStarCount );


		// The active OK button appears only when the reward is not yet saved for this map and the
		// current stars reach the goal; at 12 / 15 the comment shows and only the off button is
		// active.
		if ( CSingleton<_2048User>.Instance.m_starReward.IsSave( m_mapInfo.Map_IDX ) || m_rewardStarCount > m_curStarCount )
		{
			m_btOk.SetActive( false );
			m_btOk_off.SetActive( true );
			return;
		}
		m_btOk.SetActive( true );
		m_btOk_off.SetActive( false );
	}

	public void		OnClickReward()
	{
		// 조건이 안맞으면 끝낸다.
		if ( m_rewardStarCount > m_curStarCount )		return;

		CSingleton<_2048User>.Instance.m_money.Add( m_mapInfo.Reward_Star_Coin );
		CSingleton<_2048User>.Instance.m_gem.Add( m_mapInfo.Reward_Star_Gem );
		CSingleton<_2048User>.Instance.m_starReward.Save( m_mapInfo.Map_IDX );

		_2048WorldMapDlg dlg = CSingleton<DlgManager>.Instance.GetDlg( eDLG_TYPE._2048WORLDMAP_DLG ) as _2048WorldMapDlg;
		if ( dlg != null )
		{
			dlg.SetStarRewardBnt();
		}

		_2048CashItemResultDlg resultDlg = CSingleton<DlgManager>.Instance.LoadDlg( eDLG_TYPE._2048CASHITEM_RESULT_DLG ) as _2048CashItemResultDlg;
		if ( resultDlg != null )
		{
			resultDlg.SetIcon( eSHOP_ICON.GOLD, m_mapInfo.Reward_Star_Coin );
			resultDlg.SetIcon( eSHOP_ICON.GEM, m_mapInfo.Reward_Star_Gem );
		}

		Close();	
	}
}
