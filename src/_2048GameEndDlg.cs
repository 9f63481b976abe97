/*
 * Shows the end-of-stage result screen. Awake registers the dialog in the grid manager's
 * open-dialog set, loads the mission and fills the labels for moves, max combo, population, play
 * time, world and rewards. SetClear runs after Awake and switches the screen between clear and
 * fail. OnClickOK may show an interstitial ad, takes the heart cost on restart, ends the game
 * through the grid manager and opens the loading dialog. OnClickAds plays a rewarded ad, and its
 * callback OnEventAds grants the mission's gold and exp a second time. OnDestroy unregisters the
 * dialog and may offer a store review prompt.
 */
using System.Collections.Generic;
using UnityEngine;

public class _2048GameEndDlg : DlgBase
{
	public UILabel m_lbTitle;

	public UISprite m_spWorldImg;
	public UILabel m_lbWorldName;

	public UILabel m_lbMoveCount;
	public UILabel m_lbMaxCombo;
	public UISprite m_spMaxCombo;

	public UILabel m_lbPopulation;
	public UILabel m_lbPlayTime;

	public MissionSubDlg m_missionSubDlg;

	public _2048StarPoint m_starPoint;

	public GameObject m_gameClearText;
	public GameObject m_gameFailText;

	public GameObject m_bntAds;

	public UILabel m_lbClearRewardGold;
	public UILabel m_lbClearRewardBonusGold;
	public UILabel m_lbClearRewardExp;
	public UILabel m_lbClearRewardBonusExp;

	private bool m_isClear = false;
	private bool m_isRestart = false;

	private _2048MISSION_INFO m_missionData = null;

	// Use this for initialization
	void Awake()
	{
		InitDlgBase(eDLG_TYPE._2048GAME_END_DLG, DLG_POSITION.MIDDLE);
		// OnDestroy removes this type again, so the set holds it only while this dialog exists.
		CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Add(GetDlgType());

		// This runs while m_isClear still has its initial false value, so SetMission takes the
		// current mission rather than the last cleared one.
		SetMission();

		m_lbClearRewardGold.text = StringTool.GetCommaNum(m_missionData.Clear_Reward_Gold);
		m_lbClearRewardExp.text = StringTool.GetCommaNum(m_missionData.Clear_Reward_Exp );

		// The bonus labels repeat the base gold and exp, which is the same amount OnEventAds adds
		// once an ad finishes.
		m_lbClearRewardBonusGold.text = StringTool.GetCommaNum(m_missionData.Clear_Reward_Gold);
		m_lbClearRewardBonusExp.text = StringTool.GetCommaNum(m_missionData.Clear_Reward_Exp);

		// Once the ADS_REMOVE event has ended, the bonus labels are visible from the start and the
		// ad button is hidden. Otherwise the button shows and the bonus labels stay hidden until
		// an ad completes.
		m_lbClearRewardBonusGold.gameObject.SetActive( CSingleton<_2048EventManager>.Instance.IsEndEvent(eEVENT_TYPE.ADS_REMOVE) );
		m_lbClearRewardBonusExp.gameObject.SetActive( CSingleton<_2048EventManager>.Instance.IsEndEvent(eEVENT_TYPE.ADS_REMOVE) );
		m_bntAds.gameObject.SetActive(!CSingleton<_2048EventManager>.Instance.IsEndEvent(eEVENT_TYPE.ADS_REMOVE) );

		m_lbMoveCount.text = StringTool.GetCommaNum(CSingleton<_2048GridManager>.Instance.m_moveCount);
		int maxCombo = CSingleton<_2048User>.Instance.m_maxComboCount.Get();
		m_lbMaxCombo.text = StringTool.GetCommaNum(maxCombo);
		// The combo sprite appears only when the max combo is above zero.
		m_spMaxCombo.gameObject.SetActive(maxCombo > 0);

		m_lbPopulation.text = StringTool.GetCommaNum(CSingleton<_2048User>.Instance.GetCurStagePopulation());
		// The play time is cast to int before formatting, so 75.8 becomes 75.
		m_lbPlayTime.text = StringTool.GetTime((int)CSingleton<_2048User>.Instance.m_playTime.Get());

		_2048_MAP_INFO info = CSingleton<_2048MapManager>.Instance.m_curStageMapInfo;
		GameTool.SetSprite(m_spWorldImg.gameObject, "Atlas/DreamAtlas", CSingleton<_2048MapManager>.Instance.GetWorldIcon(info.Map_Code));
		m_lbWorldName.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, CSingleton<_2048MapManager>.Instance.GetMapTextKey(info.Map_Code) );

		if (m_missionData != null)
		{
			// The mission Index is appended straight after the world name with no separator.
			m_lbWorldName.text += m_missionData.Index.ToString();
		}
	}

	public override void OnDestroy()
	{
		CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Remove(GetDlgType());

		CSingleton<GameSoundManager>.Instance.StopBG();

		base.OnDestroy();

		// 구글 인앱리뷰
		if ( (m_missionData != null) && (m_missionData.BitIndex == CSingleton<_2048EventManager>.Instance.REVIEW_STAGE_BIT_INDEX) ) 
		{
			if ( !PlatformManager.IsUseInternet() ) 
			{
				// base.OnDestroy has already run, so this early return skips only the prompt.
				return;
			}
			
			MessageBoxDlg dlg = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE.MESSAGEBOX_DLG) as MessageBoxDlg;
			if ( null != dlg ) 
			{
				dlg.SetTitle( CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, 311 )) ;
				dlg.SetNotify( CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, 312 )) ;
				// Only the YES handler is supplied, and every other callback slot is null.
				dlg.SetMode(eMESSAGE_BOX_TYPE.YES_NO, OnClickEvent_RequestReview, null, null, null, null, null);
			}
		}
	}

	// 종료 직후 데이터를 노출하기 위해 퀘스트 세팅을 함
	public void SetMission()
	{
		string mapCode = CSingleton<_2048MapManager>.Instance.m_curStageMapInfo.Map_Code;

		// m_isClear decides the source: the last cleared mission of the current map, or the quest
		// manager's current mission.
		if (m_isClear)
		{
			m_missionData = CSingleton<_2048QuestManager>.Instance.GetLastClearMission(mapCode);
		}
		else
		{
			m_missionData = CSingleton<_2048QuestManager>.Instance.GetCurMission();
		}
		m_missionSubDlg.SetMission(m_missionData);
	}

	public void SetRestart(bool enable)
	{
		m_isRestart = enable;
	}

	public void SetClear(bool isClear)
	{
		m_isClear = isClear;

		m_gameClearText.gameObject.SetActive(isClear);
		m_gameFailText.gameObject.SetActive(!isClear);

		if (m_isClear)
		{
			// The star display uses _2048User's move count, while the moves label set in Awake
			// uses the grid manager's count.
			SetUIValue(CSingleton<_2048User>.Instance.m_moveCount, m_starPoint);

			// 클리어 소리.
			CSingleton<GameSoundManager>.Instance.PlaySound(eAUDIO_TYPE.SFX, "GAME_CLEAR");

			if(m_lbTitle != null)
			{
				m_lbTitle.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, 30 );
			}
		}
		else
		{
			// On failure the rewards read "0", the bonus labels, ad button and stars are hidden,
			// and the fail title replaces the clear one.
			m_lbClearRewardGold.text = "0";
			m_lbClearRewardBonusGold.gameObject.SetActive(false);
			m_lbClearRewardExp.text = "0";
			m_lbClearRewardBonusExp.gameObject.SetActive(false);

			m_bntAds.gameObject.SetActive(false);
			m_starPoint.AllHide();

			if(m_lbTitle != null)
			{
				m_lbTitle.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, 42 );
			}
		}
	}

	public void OnClickOK()
	{
		// The interstitial needs three things: the mission's BitIndex has reached
		// ADS_FIRST_APPEARANCE_INDEX, AdMobManager exists, and ADS_REMOVE has not ended.
		if( m_missionData.BitIndex >= CSingleton<_2048EventManager>.Instance.ADS_FIRST_APPEARANCE_INDEX &&
			null != AdMobManager.Instance &&
			false == CSingleton<_2048EventManager>.Instance.IsEndEvent( eEVENT_TYPE.ADS_REMOVE ) )
		{
			AdMobManager.Instance.SHOW_INTERSTITIAL_ADS(0);
		}

		if ( m_isRestart == true )
		{
			// The heart cost is taken only when the user has enough hearts. With fewer hearts
			// nothing is taken, but SetGameEnd still receives the restart flag.
			if ( CSingleton<_2048User>.Instance.m_heart.Get() >= CSingleton<_2048QuestManager>.Instance.GetCurMission().HeartCost )
			{
				CSingleton<_2048User>.Instance.m_heart.SetMinus( CSingleton<_2048QuestManager>.Instance.GetCurMission().HeartCost );
			}
		}

		// 종료후 다시 재 시작 하는 부분
		CSingleton<_2048GridManager>.Instance.SetGameEnd( m_isRestart );

		_2048LoadingDlg dlg = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048LOADING_DLG) as _2048LoadingDlg;
		if(dlg != null)
		{
			// The loading dialog keeps the restart flag for itself.
			dlg.SetRestartInfo(m_isRestart);
		}

		Close();

		// Music stops after Close. The loading dialog's Close resumes it later unless the world
		// map is open.
		CSingleton<GameSoundManager>.Instance.StopBG();
	}

	// 구글 인앱리뷰
	private void OnClickEvent_RequestReview( object data ) 
	{
		CSingleton<GooglePlayStoreManager>.Instance.RequestReview();
	}

	public void OnClickAds()
	{
		// No ad starts without mission data, because OnEventAds reads its rewards.
		if ( m_missionData == null ) 
		{
			return;
		}

		if ( false == CSingleton<AdsManager>.Instance.IsReady() ) 
		{
			return;
		}
		
		// The callback is assigned before Show so that the end of this ad reaches OnEventAds.
		CSingleton<AdsManager>.Instance.m_onEvent_EndShow = OnEventAds;
		CSingleton<AdsManager>.Instance.Show();
	}

	public void OnEventAds(eADS_RESULT result ) 
	{
		// Any result other than FINISHED grants nothing and leaves the ad button visible for
		// another try.
		if ( result != eADS_RESULT.FINISHED ) 
		{
			return;
		}

		CSingleton<_2048User>.Instance.m_money.Add( m_missionData.Clear_Reward_Gold );
		CSingleton<_2048User>.Instance.AddExp( m_missionData.Clear_Reward_Exp );

		m_bntAds.gameObject.SetActive( false );
		m_lbClearRewardBonusGold.gameObject.SetActive( true );
		m_lbClearRewardBonusExp.gameObject.SetActive( true );
	}
}
