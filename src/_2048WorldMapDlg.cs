/*
 * World map dialog that shows the player's level, money, gems and exp progress and hosts one map
 * page at a time as a sub-dialog loaded from a prefab. Awake picks the last played map, falling
 * back to map 1, and loads its page without a slide. The arrow handlers slide the old page out,
 * step the map index by one and load the next page from the opposite side. Update refreshes the
 * heart timer each frame, and on destroy the dialog opens the mission start dialog with the
 * current mission.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class _2048WorldMapDlg : DlgBase
{
	public	_2048WorldMapSubDlg		m_subDlg;

	public	UILabel					m_lbLevel;
	public	UILabel					m_lbMoney;
	public	UILabel					m_lbGem;
	public	GaugeBarScript			m_expBar;

	public	GameObject				m_objHeartTime;
	public	UILabel					m_lbHeartTime;

	//-------------------------------------------
	private _2048_MAP_INFO			m_curMapInfo		= null;

	private bool					m_isFirstUpdate		= true;

	//-------------------------------------------
	void Awake()
	{
		m_bBackKeyClose = false;
		InitDlgBase( eDLG_TYPE._2048WORLDMAP_DLG, DLG_POSITION.MIDDLE );
		CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Add( GetDlgType() );

		// The analytics event is sent only until its event flag is set, so it fires once per
		// stored flag.
		if ( CSingleton<_2048EventManager>.Instance.IsEndEvent( eEVENT_TYPE.LOG_WORLDMAP ) == false )
		{
			string laEventName = "StartPlay";
			Dictionary<string, object> customValue = new Dictionary<string, object>();
			customValue.Add( "Point", "WorldMap" );
			Analytics.CustomEvent( laEventName, customValue );
			CSingleton<_2048EventManager>.Instance.SetEndEvent( eEVENT_TYPE.LOG_WORLDMAP );
		}

		m_lbLevel.text			= CSingleton<_2048User>.Instance.m_level.ToString();
		SetUIValue( CSingleton<_2048User>.Instance.m_gem, m_lbGem );
		SetUIValue( CSingleton<_2048User>.Instance.m_money, m_lbMoney );

		_2048LEVEL_EXP		curLevelExpData		= CSingleton<_2048User>.Instance.GetCurLevelExpData();
		_2048LEVEL_EXP		nextLevelExpData	= CSingleton<_2048User>.Instance.GetNextLevelExpData();
		long					expData			= 0;
		if ( curLevelExpData != null && nextLevelExpData != null )
		{
			expData = nextLevelExpData.Exp - curLevelExpData.Exp;
		}

		// Exp is shown relative to the current level's threshold: with thresholds 100 and 250 and
		// 180 exp, the bar gets 80 of 150. If either level entry is missing, the span is 0.
		long					nowExp			= CSingleton<_2048User>.Instance.GetExp() - ( curLevelExpData != null ? curLevelExpData.Exp : 0 );
		m_expBar.UpdateNum( nowExp, expData );

		//-------------------------------------------
		int mapIndex = CSingleton<_2048User>.Instance.m_lastPlayMapIndex.Get();

		m_curMapInfo = CSingleton<_2048MapManager>.Instance.GetMapInfoData( mapIndex );
		if ( m_curMapInfo == null )
		{
			m_curMapInfo = CSingleton<_2048MapManager>.Instance.GetMapInfoData( 1 );
		}

		LoadSubDlg( _2048WORLD_MAP_SLIDE.NONE );
	}

	private void LoadSubDlg( _2048WORLD_MAP_SLIDE direction )
	{
		GameObject obj = Resources.Load( "Object/Dlg/2048/WorldMapSubDlg" ) as GameObject;
		if( obj != null )	
		{
			GameObject objDlg			= Instantiate( obj );
			objDlg.transform.parent		= gameObject.transform;
			objDlg.transform.localScale	= new Vector3( 1f, 1f, 1f );
			objDlg.transform.localPosition = new Vector3( 1f, 1f, 1f );

			TweenPosition tween = objDlg.GetComponent< TweenPosition >();
			m_subDlg = objDlg.GetComponent< _2048WorldMapSubDlg >();
			m_subDlg.m_moveDuration = tween.duration;
			// The prefab's start x is kept as the exit position before the tween start is changed
			// below.
			m_subDlg.m_destroyPositoinX = tween.from.x;
			// NONE starts the tween at the origin so the page appears in place; RIGHT mirrors the
			// prefab's start x; LEFT keeps the prefab's start.
			if ( direction == _2048WORLD_MAP_SLIDE.NONE )
			{
				tween.from = new Vector3( 0.0f, 0.0f, 0.0f );
			}
			else if ( direction == _2048WORLD_MAP_SLIDE.RIGHT )
			{
				tween.from = new Vector3( -tween.from.x, tween.from.y, tween.from.z );
			}
		}

		SetInfo();
	}

	public	void		SetInfo()
	{
		m_subDlg.SetInfo( m_curMapInfo );
	}

	public	void		SetStarRewardBnt()
	{
		m_subDlg.SetStarRewardBnt();
	}


	public void LateUpdate()
	{
		if ( m_isFirstUpdate == false )
			return;
	
		m_isFirstUpdate = false;
		// Starts the world map music once, on the first LateUpdate; Close switches back to the
		// background sound.
		CSingleton<GameSoundManager>.Instance.PlaySound( eAUDIO_TYPE.BGM, "WORLDMAP" );
	}

	public void Update()
	{
		SetHeartTime();
	}

	//-------------------------------------------
	public override void Close()
	{
		base.Close();
		CSingleton<GameSoundManager>.Instance.PlayBG();
	}

	public override void OnDestroy()
	{
		CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Remove( GetDlgType() );

		base.OnDestroy();

		_2048MissionStartDlg startDlg = CSingleton<DlgManager>.Instance.LoadDlg( eDLG_TYPE._2048_MISSION_START_DLG )as _2048MissionStartDlg;
		if ( startDlg != null )
		{
			startDlg.SetData( CSingleton<_2048QuestManager>.Instance.GetCurMission() );
		}
	}

	public void	GameStart()
	{
		if ( m_subDlg != null )
		{		
			m_subDlg.GameStart();
		}
	}

	public	void		SetHeartTime()
	{
		// A last heart time of zero or less hides the timer. Otherwise the value is taken as
		// DateTime ticks and GET_HEART_TIME_PER_SEC seconds are added; once that moment has
		// passed, the label is left unchanged.
		long lastTime = CSingleton<_2048User>.Instance.m_heartLastTime.Get();
		if ( lastTime <= 0 )
		{
			if ( m_objHeartTime != null ) m_objHeartTime.SetActive( false );
			return;
		}

		if ( m_objHeartTime != null ) m_objHeartTime.SetActive( true );
		DateTime daLastDate		= new DateTime( lastTime );

		daLastDate = daLastDate.AddSeconds( CSingleton<_2048HeartManager>.Instance.GET_HEART_TIME_PER_SEC );

		if ( DateTime.Now > daLastDate )
		{
			return;
		}

		TimeSpan daTimeSpan		= daLastDate - DateTime.Now;
		// Shows whole minutes and unpadded seconds, so 125 seconds left displays as 2 : 5.
		m_lbHeartTime.text		= string.Format( "{0} : {1}", ( int )daTimeSpan.TotalMinutes, daTimeSpan.Seconds );
	}

	public	void		Reflesh_BuyMap( string mapCode )
	{
		if ( m_subDlg != null )
		{		
			m_subDlg.Reflesh_BuyMap( mapCode );
		}
	}

	public	void		OnClicked( _2048WorldSubListBase dlg )
	{
		if ( m_subDlg != null )
		{		
			m_subDlg.OnClicked( dlg );
		}
	}

	public	void		OnClickRightArrow()
	{
		_2048_MAP_INFO nextMapInfo = CSingleton<_2048MapManager>.Instance.GetMapInfoData( m_curMapInfo.Map_IDX + 1 );
		if ( nextMapInfo == null )
			return;
		
		// The current page is told to slide out before the field is overwritten by the new page.
		m_subDlg.SlideDestroy( _2048WORLD_MAP_SLIDE.LEFT );
		m_curMapInfo = nextMapInfo;
		LoadSubDlg( _2048WORLD_MAP_SLIDE.LEFT );
	}

	public	void		OnClickLeftArrow()
	{
		_2048_MAP_INFO nextMapInfo = CSingleton<_2048MapManager>.Instance.GetMapInfoData( m_curMapInfo.Map_IDX - 1 );
		if ( nextMapInfo == null )
			return;

		m_subDlg.SlideDestroy( _2048WORLD_MAP_SLIDE.RIGHT );
		m_curMapInfo = nextMapInfo;
		LoadSubDlg( _2048WORLD_MAP_SLIDE.RIGHT );
	}

	public	void		OnClickShop()
	{
		CSingleton<DlgManager>.Instance.LoadDlg( eDLG_TYPE._2048SHOP_DLG );
	}
}
