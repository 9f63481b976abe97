/*
 * Shows a reward popup whose icon and label slots come from the inspector lists, filled in order
 * from one of several reward records. Awake hides every slot and adds the dialog type to the grid
 * manager's open-dialog set. Each SetIcon call with a positive count takes the next free slot
 * through a shared cursor. LateUpdate plays a pickup sound on the first frame. OnDestroy removes
 * the set entry and then invokes the optional end callback with its stored data, so the caller can
 * chain the next screen.
 */
using UnityEngine;
using System.Collections.Generic;

public class _2048CashItemResultDlg : DlgBase
{
	public delegate void DelegateEndEvent(object data);

	public UILabel m_lbBaseNoti;
	public UILabel m_lbComment;
	public List<UISprite> m_spItemIconList = new List<UISprite>();
	public List<UILabel> m_lbValueList = new List<UILabel>();

	public DelegateEndEvent m_endDelegate;
	public object m_endData;
	
	/// <summary>
	/// Cursor into the paired icon and label lists. Only SetIcon advances it, so slots fill in call
	/// order and a filled slot is never overwritten.
	/// </summary>
	int m_iconListIndex = 0;
	void Awake()
	{
		m_bBackKeyClose		= true;

		InitDlgBase(eDLG_TYPE._2048CASHITEM_RESULT_DLG, DLG_POSITION.MIDDLE);
		
		m_lbComment.gameObject.SetActive(false);
		CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Add(GetDlgType());

		// The loop is bounded by the icon list but also indexes the value list, so both lists are
		// expected to have the same length.
		for ( int i = 0; i < m_spItemIconList.Count; i++ )
		{
			m_spItemIconList[i].gameObject.SetActive(false);
			m_lbValueList[i].gameObject.SetActive(false);
		}
	}

	public void SetData( _2048SHOP_DATA data )
	{
		int iconCount = 0;
		// Each SetIcon that fills a slot adds one. For example, gem 100 with bonus 20 and gold 0
		// fills one slot reading "x100 + 20" and leaves iconCount at 1.
		iconCount += (SetIcon( eSHOP_ICON.GEM,		data.DetailData.Gem,					data.DetailData.BonusGem	) ) ? 1: 0;
		iconCount += (SetIcon( eSHOP_ICON.GOLD,		data.DetailData.Gold,						0L					) ) ? 1: 0;
		iconCount += (SetIcon( eSHOP_ICON.HEART,	data.DetailData.HEART_ITEM,					0L					) ) ? 1: 0;
		iconCount += (SetIcon( eSHOP_ICON.BOMB,		data.DetailData.BOMB_ITEM,					0L					) ) ? 1: 0;
		iconCount += (SetIcon( eSHOP_ICON.AUTO,		data.DetailData.AUTO_ITEM,					0L					) ) ? 1: 0;
		iconCount += (SetIcon( eSHOP_ICON.UPGRADE,	data.DetailData.UPGRADE_BUILDING_ITEM,		0L					) ) ? 1: 0;
		iconCount += (SetIcon( eSHOP_ICON.POTION,	data.DetailData.GOLD_EXPBUF_ITEM,			0L					) ) ? 1: 0;
		
		// The shop description replaces the empty popup only when no item slot was filled and the
		// record has a positive description key.
		if ( iconCount <= 0 && data.Shop_DESC > 0 )
		{
			m_lbComment.gameObject.SetActive(true);
			m_lbComment.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, data.Shop_DESC);
		}

		if ( data.DetailData.ePaymentType == eSHOP_PAYMENT_TYPE.GEM )
		{	//무료 아이템 상점.
			m_lbBaseNoti.text = CSingleton<TextManager>.Instance.GetText( eTEXT.INTERFASE, 90 );
		}

	}

	/// <summary>
	/// Cleared after the first LateUpdate, so the pickup sound plays once per dialog instance.
	/// </summary>
	bool m_isFirstUpdate = true;	//아이템 획득 아이콘 사운드 처리용.
	public void LateUpdate()
	{
		if ( false == m_isFirstUpdate )
			return;

		m_isFirstUpdate = false;
		CSingleton<GameSoundManager>.Instance.PlaySound( eAUDIO_TYPE.SFX,"GET_ITEM");
	}

	public void SetData( _2048SHOP_LEVELUP_PACKAGE_DATA data )
	{
		SetIcon( eSHOP_ICON.GEM,		data.Gem,								0L		);
		SetIcon( eSHOP_ICON.GOLD,		data.Gold,								0L		);
		SetIcon( eSHOP_ICON.BOMB,		data.BOMB_ITEM,							0L		);
		SetIcon( eSHOP_ICON.AUTO,		data.AUTO_ITEM,							0L		);
		SetIcon( eSHOP_ICON.UPGRADE,	data.UPGRADE_BUILDING_ITEM,				0L		);
		SetIcon( eSHOP_ICON.POTION,		data.GOLD_EXPBUF_ITEM,					0L		);
	}

	public void SetData( _2048POST_DATA data )
	{
		SetIcon( eSHOP_ICON.GEM,		data.Gem,								0L		);
		SetIcon( eSHOP_ICON.GOLD,		data.Gold,								0L		);
		SetIcon( eSHOP_ICON.BOMB,		data.BOMB_ITEM,							0L		);
		SetIcon( eSHOP_ICON.AUTO,		data.AUTO_ITEM,							0L		);
		SetIcon( eSHOP_ICON.UPGRADE,	data.UPGRADE_ITEM,						0L		);
		SetIcon( eSHOP_ICON.POTION,		data.GOLD_EXPBUF_ITEM,					0L		);
	}

	public void SetData( _2048COUPON_DATA data )
	{
		SetIcon( eSHOP_ICON.GEM,		data.Gem,								0L		);
		SetIcon( eSHOP_ICON.GOLD,		data.Gold,								0L		);
		SetIcon( eSHOP_ICON.BOMB,		data.BOMB_ITEM,							0L		);
		SetIcon( eSHOP_ICON.AUTO,		data.AUTO_ITEM,							0L		);
		SetIcon( eSHOP_ICON.UPGRADE,	data.UPGRADE_ITEM,						0L		);
		SetIcon( eSHOP_ICON.POTION,		data.GOLD_EXPBUF_ITEM,					0L		);
	}

	public bool SetIcon( eSHOP_ICON type, long count, long bonusCount = 0L )
	{
		if ( count <= 0 )
			return false;

		// Once the cursor passes the end of the shorter list, the item is skipped silently and
		// false is returned, so rewards beyond the slot count are not shown.
		if ( m_lbValueList.Count <= m_iconListIndex || m_spItemIconList.Count <= m_iconListIndex )
			return false;

		m_spItemIconList[m_iconListIndex].gameObject.SetActive(true);
		m_lbValueList[m_iconListIndex].gameObject.SetActive(true);

		_2048SHOP_ICON_DATA iconData = CSingleton<_2048ShopManager>.Instance.GetShopIconData(type);
		GameTool.SetSprite( m_spItemIconList[ m_iconListIndex ].gameObject, "Atlas/DreamAtlas", iconData.IconImage );
		m_lbValueList[m_iconListIndex].text = "x" + StringTool.GetCommaNum(count);
		
		//보너스 아이콘 추가
		if ( bonusCount > 0 )
		{
			 m_lbValueList[m_iconListIndex].text += " + " + StringTool.GetCommaNum(bonusCount);
		}

		m_iconListIndex++;

		return true;
	}

	public override void OnDestroy()
	{
		CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Remove(GetDlgType());

		// The callback runs after the open-dialog entry is removed, so the set no longer lists
		// this dialog while the callback executes.
		if ( null != m_endDelegate )
			m_endDelegate( m_endData );

		base.OnDestroy();
	}

}
