/*
 * Start-of-game dialog that shows the current mission and lets the player pick exp and gold buff
 * items before play. The toggles only record a choice. Close spends one item per chosen buff and
 * fires the matching skill, and OnDestroy may then open the shop popup. While the dialog is alive,
 * its type sits in the grid manager's open-dialog set: it is added in Awake and removed in
 * OnDestroy.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class _2048StartWindowDlg : DlgBase
{
	public MissionSubDlg		m_missionSubDlg;

	public SkeletonAnimation	m_aniExpBuffItemCount;
	public SkeletonAnimation	m_aniGoldBuffItemCount;

	public UILabel				m_expBuffItemCount;
	public UILabel				m_goldBuffItemCount;

	public UISprite				m_expBuffCheck_OK;
	public UISprite				m_expBuffCheck_NO;
	public UISprite				m_goldBuffCheck_OK;
	public UISprite				m_goldBuffCheck_NO;

	//-----------------------------------------------------
	private bool				m_isExpBuff = false;
	private bool				m_isGoldBuff = false;

	private UIPanel				m_panel;
	/// <summary>
	/// Last render queue given to the Spine animations; it starts at 0, so the first LateUpdate
	/// applies one.
	/// </summary>
	private int					m_spineRenderQueue = 0;

	//-----------------------------------------------------
	SpineAni					m_spAniExp = new SpineAni();
	SpineAni					m_spAniGold = new SpineAni();

	//-----------------------------------------------------	
	private void Awake()
	{
		InitDlgBase( eDLG_TYPE._2048START_DLG, DLG_POSITION.MIDDLE );
		CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Add( GetDlgType() );

		SetMission();

		m_expBuffItemCount.text		= "x " + CSingleton<_2048User>.Instance.GetItemCount( eSAVE_ITEM.UPGRADE_BUILDING_ITEM );
		m_goldBuffItemCount.text	= "x " + CSingleton<_2048User>.Instance.GetItemCount( eSAVE_ITEM.GOLD_EXP_BUFF_ITEM );

		m_spAniExp.SetSkeletonImg( m_aniExpBuffItemCount, m_aniExpBuffItemCount.gameObject, false );
		m_spAniGold.SetSkeletonImg( m_aniGoldBuffItemCount, m_aniGoldBuffItemCount.gameObject, false );

		m_panel = gameObject.GetComponent< UIPanel >();
	}

	private void LateUpdate()
	{
		// Keeps both Spine animations two queues above the panel's starting render queue and
		// reapplies only when the panel's queue changes; for example, a panel start of 3000 gives
		// 3002.
		if ( m_spineRenderQueue == m_panel.startingRenderQueue + 2 )  return;

		m_spineRenderQueue = m_panel.startingRenderQueue + 2;
		m_spAniExp.SetRenderQue( m_spineRenderQueue );
		m_spAniGold.SetRenderQue( m_spineRenderQueue );
	}


	public void SetMission()
	{
		_2048MISSION_INFO info = CSingleton<_2048QuestManager>.Instance.GetCurMission();
		// With no current mission, the mission sub-dialog is left as it is.
		if ( info == null )  return;

		m_missionSubDlg.SetMission( info );
	}


	public void OnClickOk()
	{
		Close();	
	}

	public void OnClickWorld()
	{
		Close();

		CSingleton<DlgManager>.Instance.LoadDlg( eDLG_TYPE._2048WORLDMAP_DLG );
	}

	/// <summary>
	/// A click toggles the choice only when at least one item is held and no exp buff turns remain;
	/// otherwise it is ignored.
	/// </summary>
	public void OnClickExpBuff()
	{
		// 아이템이 없으면 체크를 못한다.
		if ( CSingleton<_2048User>.Instance.GetItemCount( eSAVE_ITEM.UPGRADE_BUILDING_ITEM ) <= 0 )							return;


		// 이미 사용하고 있으면 끈다.
		if ( CSingleton<_2048User>.Instance.GetItemCount( eSAVE_ITEM.EXP_BUFF_TURN ) > 0 )									return;

		//-------------------------------------------------
		if ( m_isExpBuff == true )				m_isExpBuff = false;
		else									m_isExpBuff = true;

		if ( m_isExpBuff == true )
		{
			m_expBuffCheck_OK.gameObject.SetActive( true );
			m_expBuffCheck_NO.gameObject.SetActive( false );
		}
		else
		{
			m_expBuffCheck_OK.gameObject.SetActive( false );
			m_expBuffCheck_NO.gameObject.SetActive( false );
		}
	}

	/// <summary>
	/// Same rule as the exp toggle, using the gold buff item and gold buff turn counts.
	/// </summary>
	public void OnClickGoldBuff()
	{
		// 아이템이 없으면 체크를 못한다.
		if ( CSingleton<_2048User>.Instance.GetItemCount( eSAVE_ITEM.GOLD_EXP_BUFF_ITEM ) <= 0 )							return;

		// 이미 사용하고 있으면 끈다.
		if ( CSingleton<_2048User>.Instance.GetItemCount( eSAVE_ITEM.GOLD_EXP_BUFF_TURN ) > 0 )								return;

		//-------------------------------------------------
		if ( m_isGoldBuff == true )				m_isGoldBuff = false;
		else									m_isGoldBuff = true;

		if ( m_isGoldBuff == true )
		{
			m_goldBuffCheck_OK.gameObject.SetActive( true );
			m_goldBuffCheck_NO.gameObject.SetActive( false );
		}
		else
		{
			m_goldBuffCheck_OK.gameObject.SetActive( false );
			m_goldBuffCheck_NO.gameObject.SetActive( false );
		}
	}


	public override void Close()
	{
		// The base close runs before any item is spent. The item count is read again here, and
		// each chosen buff lowers its saved count by one and triggers its skill with argument 0.
		base.Close();

		// 버프 스킬을 발동한다.
		if ( m_isExpBuff == true )
		{
			int count = CSingleton<_2048User>.Instance.GetItemCount( eSAVE_ITEM.UPGRADE_BUILDING_ITEM );
			if ( count <= 0 )			return;

			CSingleton<_2048User>.Instance.SaveItemCount( eSAVE_ITEM.UPGRADE_BUILDING_ITEM, count - 1 );
			CSingleton<SkillManager2>.Instance.Use( e2048SKILL_TYPE.EXP_BUFF, 0 );
		}
		if ( m_isGoldBuff == true )
		{
			int count = CSingleton<_2048User>.Instance.GetItemCount( eSAVE_ITEM.GOLD_EXP_BUFF_ITEM );
			if ( count <= 0 )			return;
			CSingleton<_2048User>.Instance.SaveItemCount( eSAVE_ITEM.GOLD_EXP_BUFF_ITEM, count - 1 );
			CSingleton<SkillManager2>.Instance.Use( e2048SKILL_TYPE.GOLD_EXP_BUFF, 0 );
		}
	}


	public override void OnDestroy()
	{
		// Unregisters from the open-dialog set before the base teardown, then tries the shop
		// popup.
		CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Remove( GetDlgType() );

		base.OnDestroy();

		//--------------------------------------------
		ShowShopPopup();
	}


	/// <summary>
	/// The popup opens only when the platform reports internet use, the user is outside the popup
	/// stop period, the user's level is at least SHOP_POPUP_LEVEL, and the shop manager returns
	/// popup data. Any failed check ends quietly.
	/// </summary>
	public void		ShowShopPopup()
	{
		// internet이 없으면 끈다.
		if ( PlatformManager.IsUseInternet() == false )				return;

		// ShopPopup 정지기간이면 출력하지 않음
		if ( CSingleton<_2048User>.Instance.IsShopPopupStopDate() )		return;

		// 알맞는 레벨이 아니면 출력하지 않음
		if ( CSingleton<_2048ShopManager>.Instance.SHOP_POPUP_LEVEL > CSingleton<_2048User>.Instance.GetLevel() )		return;

		//-------------------------------------------------------
		_2048SHOP_POPUP_DATA data = CSingleton<_2048ShopManager>.Instance.GetShopPopupData();
		if ( data == null )		return;

		ShopPopupDlg dlg = CSingleton<DlgManager>.Instance.LoadDlg( eDLG_TYPE.SHOP_POPUP ) as ShopPopupDlg;
		if ( dlg == null )		return;

		dlg.SetData( data );
	}
}
