/*
 * Shows one challenge row: icon, formatted title and description, gem reward, a progress gauge,
 * and a reward button that is visible only when the challenge manager reports the reward as
 * claimable. OnClickReward claims through the manager, closes the challenge list, opens the gem
 * result popup and refreshes the main screen's challenge badge. When that popup is destroyed,
 * OnEndEvent reopens the list on the tab of the claimed challenge's mode.
 */
using UnityEngine;
using System.Collections.Generic;

public class _2048ChallengeSubList : SubDlgBase
{
	public UISprite m_spBackGround;
	public UISprite m_spIcon;
	public UILabel m_lbTitle;
	public UILabel m_lbDescription;
	public UILabel m_lbRewardGem;
	public GaugeBarScript m_gaugeComplate;
	public UIButton m_btReward;

	public Color m_clearBGColor;			//클리어 했을 때 백그라운드 색깔.
	public Color m_clearTextColor;			//클리어 했을 때 텍스트 색깔.	

	public List<UISprite> m_listCondition = new List<UISprite>();
	public List<UISprite> m_listConditionBG = new List<UISprite>();

	private _2048CHALLENGE_INFO m_data;		//현재 서브 리스트 클래스에 설정되있는 데이터.

	public void SetData( _2048CHALLENGE_INFO data )
	{
		if ( null == data )
			return;

		m_data = data;

		//데이터 세팅
		GameTool.SetSprite( m_spIcon.gameObject, "Atlas/DreamAtlas", data.Challenges_Icon );
		
		m_lbTitle.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, data.Title_TextKey, new object[]{
			"count",
			data.Clear_Condition
		});

		m_lbDescription.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, data.DESC_TextKey, new object[]{
			"count",
			data.Clear_Condition
		});

		m_lbRewardGem.text = StringTool.GetCommaNum( data.Reward_Gem );

		long skillUpdateCount = CSingleton<_2048ChallengeManager>.Instance.GetCurCount( data );

		//원큐 챌린지일 때 진행도가 정해둔 획득 조건보다 많으면 넘지않게 한다.
		if ( data.Mode == eCHALLENGE_MODE.ONE )
		{
			// One-time progress is capped at the target, so a count of 12 with Clear_Condition 10
			// shows 10 of 10.
			if ( skillUpdateCount > data.Clear_Condition )
				skillUpdateCount = data.Clear_Condition;
		}
		else if ( data.Mode == eCHALLENGE_MODE.REPEAT)
		{	//반복일때. 보상을 받을 수 있을때 챌린지를 획득한 화면에서는 이때까지 한 총 진행도는 현재 데이터보여주자.
			int rewardCount = CSingleton<_2048ChallengeManager>.Instance.m_repeatCanGetRewardCount.Get( (int)data.Type );
			if ( rewardCount > 0 )
			{
				// Repeat progress adds the completed but unclaimed cycles: a count of 3 with
				// Clear_Condition 10 and 2 pending rewards shows 23 against 10.
				skillUpdateCount += rewardCount * data.Clear_Condition;
			}
		}

		m_gaugeComplate.UpdateNum( skillUpdateCount, data.Clear_Condition );
		m_btReward.gameObject.SetActive( CSingleton<_2048ChallengeManager>.Instance.IsCanGetReward(m_data) );
	}



	public void OnClickReward()
	{
		if ( false ==  CSingleton<_2048ChallengeManager>.Instance.IsCanGetReward( m_data ) )
			return;

		// The claim happens before any UI changes, so if SetReward fails nothing is closed or
		// opened.
		if ( true != CSingleton<_2048ChallengeManager>.Instance.SetReward( m_data ) )
			return;

		_2048ChallengeDlg dlg = CSingleton<DlgManager>.Instance.GetDlg( eDLG_TYPE._2048CHALLENGE_DLG ) as _2048ChallengeDlg;
		if ( null != dlg)
		{	//보상을 받으면 도전 과제 Dlg를 닫고, 메인화면으로 돌아간다.

			dlg.SetNoti();
			dlg.Close();
		}

		// "GEM 보상 받았습니다" 다이얼로그가 하나 떠선.
		_2048CashItemResultDlg dlg2 = CSingleton<DlgManager>.Instance.LoadDlg( eDLG_TYPE._2048CASHITEM_RESULT_DLG ) as _2048CashItemResultDlg;
		if ( null != dlg2 )
		{
			dlg2.SetIcon( eSHOP_ICON.GEM, m_data.Reward_Gem);
			// The popup keeps the mode and passes it to OnEndEvent when it is destroyed, which is
			// how the reopened list returns to the same tab.
			dlg2.m_endDelegate = OnEndEvent;
			dlg2.m_endData = m_data.Mode;
		}

		PlayBaseDlg dlg3 = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE.PLAY_BASE_DLG) as PlayBaseDlg;
		if ( null != dlg3 )
		{
			dlg3.SetChallengeNoti();
		}

	}

	public static void OnEndEvent( object data )
	{
		_2048ChallengeDlg challenge = CSingleton<DlgManager>.Instance.LoadDlg( eDLG_TYPE._2048CHALLENGE_DLG ) as _2048ChallengeDlg;
		if ( null != challenge )
		{
			challenge.SetTap( (eCHALLENGE_MODE)data );
		}
		
	}	
}
