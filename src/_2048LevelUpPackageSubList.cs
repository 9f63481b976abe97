/*
 * Shows one level-up package tier. SetData shows the tier's level in the title and puts each
 * positive reward into the next icon slot in a fixed order. It hides the unused slots, then
 * SetButton sets the claim state. OnClickGet grants the rewards once, records the tier's BitIndex
 * in m_levelUpPackage, saves PlayerPrefs, opens the result dialog and refreshes the button.
 */
using UnityEngine;
using System.Collections.Generic;

public class _2048LevelUpPackageSubList : SubDlgBase
{
	public UILabel m_lbTitle;
	public UILabel m_lbGetButton;
	public UILabel m_lbGotBGText;
	public UIButton m_btGet;

	//보상아이템
	public List<UISprite>	m_spItemIconList = new List<UISprite>();
	public List<UILabel>	m_lbValueList = new List<UILabel>();

	private _2048SHOP_LEVELUP_PACKAGE_DATA	m_data;
	/// <summary>
	/// The next free icon slot. SetIcon advances it only for rewards it shows.
	/// </summary>
	private int m_iconListIndex = 0;

	public void SetData(_2048SHOP_LEVELUP_PACKAGE_DATA data)
	{
		m_data = data;

		m_lbTitle.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, 78, new object[] { "level", data.Level.ToString()} );

		// 보상 아이템
		SetIcon(eSHOP_ICON.GEM, m_data.Gem);
		SetIcon(eSHOP_ICON.GOLD, m_data.Gold);
		SetIcon(eSHOP_ICON.BOMB, m_data.BOMB_ITEM);
		SetIcon(eSHOP_ICON.AUTO, m_data.AUTO_ITEM);
		SetIcon(eSHOP_ICON.UPGRADE, m_data.UPGRADE_BUILDING_ITEM);
		SetIcon(eSHOP_ICON.POTION, m_data.GOLD_EXPBUF_ITEM);

		// For example, if only Gem and Gold are positive the index is 2, and slots 2 onward are
		// hidden.
		for (int i = m_iconListIndex; i < m_spItemIconList.Count; i++) 
		{
			m_spItemIconList[i].gameObject.SetActive(false);
			m_lbValueList[i].gameObject.SetActive(false);
		}

		SetButton();
	}

	public void SetButton()
	{
		// The label's current text is used as the lookup key for TextManager.
		m_lbGetButton.text = CSingleton<TextManager>.Instance.GetText(m_lbGetButton.text);

		if (!_2048EventManager.m_levelUpPackage.IsSave(m_data.BitIndex))
		{
			m_lbGotBGText.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, 70 );
		}
		else
		{
			m_lbGotBGText.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, 72);
		}

		m_btGet.gameObject.SetActive(true);
		// Get shows only when the user has reached the tier's level, the LEVELUP_PACKAGE event has
		// ended, and the tier is not yet claimed.
		if (CSingleton<_2048User>.Instance.GetLevel() < m_data.Level || !CSingleton<_2048EventManager>.Instance.IsEndEvent(eEVENT_TYPE.LEVELUP_PACKAGE) || _2048EventManager.m_levelUpPackage.IsSave(m_data.BitIndex))
		{
			m_btGet.gameObject.SetActive(false);
		}
	}

	public void SetIcon(eSHOP_ICON type, long count, long bonusCount = 0)
	{
		// A count of zero or less uses no slot. Once all slots are used, further rewards are
		// dropped.
		if (count <= 0)
			return;

		if (m_lbValueList.Count <= m_iconListIndex || m_spItemIconList.Count <= m_iconListIndex)
			return;

		_2048SHOP_ICON_DATA icon = CSingleton<_2048ShopManager>.Instance.GetShopIconData(type);
		GameTool.SetSprite(m_spItemIconList[m_iconListIndex].gameObject, "Atlas/DreamAtlas", icon.IconImage);
		m_lbValueList[m_iconListIndex].text = "x" + StringTool.GetCommaNum(count);

		if (bonusCount > 0 )
			m_lbValueList[m_iconListIndex].text += " + " + StringTool.GetCommaNum(bonusCount);

		m_iconListIndex++;
	}

	public void OnClickGet()
	{
		// These are the same three conditions as SetButton, checked again so that a stale button
		// cannot claim twice.
		if (CSingleton<_2048User>.Instance.GetLevel() < m_data.Level ||
			_2048EventManager.m_levelUpPackage.IsSave(m_data.BitIndex) == true || !CSingleton<_2048EventManager>.Instance.IsEndEvent(eEVENT_TYPE.LEVELUP_PACKAGE) )
		{
			return;
		}

		if (m_data.Gem > 0)
		{
			CSingleton<_2048User>.Instance.m_gem.Add(m_data.Gem);
		}
		if (m_data.Gold > 0)
		{
			CSingleton<_2048User>.Instance.m_money.Add(m_data.Gold);
		}

		if (m_data.BOMB_ITEM > 0)
		{
			CSingleton<_2048User>.Instance.AddItemCount(eSAVE_ITEM.BOMB_ITEM, m_data.BOMB_ITEM);
		}
		if(m_data.AUTO_ITEM > 0)
		{
			CSingleton<_2048User>.Instance.AddItemCount(eSAVE_ITEM.AUTO_PLAY_SKILL_ITEM, m_data.AUTO_ITEM);
		}
		if(m_data.UPGRADE_BUILDING_ITEM > 0)
		{
			CSingleton<_2048User>.Instance.AddItemCount(eSAVE_ITEM.UPGRADE_BUILDING_ITEM, m_data.UPGRADE_BUILDING_ITEM);
		}
		if(m_data.GOLD_EXPBUF_ITEM > 0)
		{
			CSingleton<_2048User>.Instance.AddItemCount(eSAVE_ITEM.GOLD_EXP_BUFF_ITEM, m_data.GOLD_EXPBUF_ITEM);
		}

		// The recorded BitIndex marks the tier as claimed, and PlayerPrefs.Save writes it out at
		// once.
		_2048EventManager.m_levelUpPackage.Save(m_data.BitIndex);
		PlayerPrefs.Save();

		// 팝업
		_2048CashItemResultDlg dlg = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048CASHITEM_RESULT_DLG) as _2048CashItemResultDlg;
		if (dlg != null)
		{
			dlg.SetData(m_data);
		}

		// Refreshing the button hides Get and switches the background text to the claimed wording.
		SetButton();
	}
}
