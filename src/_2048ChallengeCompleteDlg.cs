/*
 * Sets up a challenge-complete banner dialog and plays the challenge sound when it is given data.
 */
using UnityEngine;
using System.Collections.Generic;

public class _2048ChallengeCompleteDlg : DlgBase
{
	public UISprite m_spBackGround;
	public UILabel m_lbWorld;
	public UILabel m_lbRewardGold;
	public UILabel m_lbRewardCash;

	public List<UISprite> m_listCondition	= new List<UISprite>();
	public List<UISprite> m_listConditionBG	= new List<UISprite>();

	public float m_moveSpeed					= 300f;
	public float m_moveStopTime_Sec				= 4f;

	private float m_bottomPosY;
	private float m_topPosY;

	private float m_time;
	private bool m_isOpen						= true;

	void Awake()
	{
		InitDlgBase( eDLG_TYPE._2048CHALLENG_COMPLETE_DLG, DLG_POSITION.MIDDLE );
		// The banner starts at the top stop. For example, ScreenHeight 1280 and background height
		// 200 give y = 640 + 100 = 740, which matches m_topPosY, while m_bottomPosY is 540.
		this.transform.localPosition = new Vector3( 0,
			CSingleton<ObjectManager>.Instance.ScreenHeight / 2f + m_spBackGround.height / 2,
			0f );
		m_bottomPosY = CSingleton<ObjectManager>.Instance.ScreenHeight / 2f - m_spBackGround.height / 2;
		m_topPosY = CSingleton<ObjectManager>.Instance.ScreenHeight / 2f + m_spBackGround.height / 2;
	}

	public void Update()
	{
	}

	public void SetData( _2048CHALLENGE_INFO data )
	{
		CSingleton<GameSoundManager>.Instance.PlaySound( eAUDIO_TYPE.SFX, "CHALLENGE" );
	}
}
