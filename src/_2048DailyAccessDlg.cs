/*
 * Draws one random reward from each random box in DailyAccessInfoList on wake and shows each one
 * in the next icon slot. Claiming grants every drawn reward, records today's day of the month and
 * closes the dialog. A successful ad view grants the same rewards again and reveals the bonus
 * labels. When the ADS_REMOVE event reports ended, rewards are doubled, bonus labels show from the
 * start and the ad button is hidden.
 */
using UnityEngine;
using System.Collections.Generic;
public class _2048DailyAccessDlg : DlgBase
{
	public UIButton m_bntAds = null;

	public UISprite[] _sprs;
	public UILabel[] _labels;
	public UILabel[] _bonusLabels;
	private int m_iconIndex = 0;
	/// <summary>
	/// Holds the rewards drawn in Awake, keyed by box key, so the claim and ad paths grant the same
	/// items that were displayed.
	/// </summary>
	private Dictionary<int, DailyAccessInfoData> m_dicReward = new Dictionary<int, DailyAccessInfoData>();
	void Awake()
	{
		m_bBackKeyClose		= true;

		InitDlgBase( eDLG_TYPE._2048DailyAccessReward_DLG, DLG_POSITION.MIDDLE );

		CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Add( GetDlgType() );

		m_bntAds.gameObject.SetActive( !CSingleton<_2048EventManager>.Instance.IsEndEvent(eEVENT_TYPE.ADS_REMOVE));

		for ( int i = 0; i < _sprs.Length; i ++ )
		{
			_sprs[i].gameObject.SetActive(false);
			_labels[i].gameObject.SetActive(false);
			_bonusLabels[i].gameObject.SetActive(false);
		}

		// Slots fill in the dictionary's enumeration order. Boxes beyond the slot count are still
		// drawn and granted but are not shown.
		foreach(KeyValuePair<int,RandomBox> pair in CSingleton<DailyAccessInfoList>.Instance.m_dicRandom)
		{
			m_dicReward.Add(pair.Key, pair.Value.GetRandItem() as DailyAccessInfoData);
			SetInfo(m_dicReward[pair.Key]);
		}

	}

	public void SetInfo(DailyAccessInfoData data)
	{
		// The bound uses _labels only, but _sprs and _bonusLabels are indexed the same way, so the
		// three arrays need equal length.
		if(_labels.Length <= m_iconIndex)
		{
			return;
		}
		
		_sprs[m_iconIndex].gameObject.SetActive(true);
		GameTool.SetSprite( _sprs[m_iconIndex].gameObject, "Atlas/DreamAtlas", getIconName(data.ItemCode) );
		
		_labels[m_iconIndex].gameObject.SetActive(true);
		_labels[m_iconIndex].text = "x" + StringTool.GetCommaNum( data.Count );
		
		_bonusLabels[m_iconIndex].gameObject.SetActive( CSingleton<_2048EventManager>.Instance.IsEndEvent(eEVENT_TYPE.ADS_REMOVE));
		// The bonus label repeats the base count to match the doubled grant, for example x50 +50
		// for 50 gold.
		_bonusLabels[m_iconIndex].text = "+" + StringTool.GetCommaNum( data.Count );
		
		m_iconIndex++;
	}

	private string getIconName(string itemName)
	{
		// Matching is by substring and the first match wins. A code containing both GEM and GOLD
		// gets the gem icon, and a code with no match returns string.Empty.
		if(itemName.Contains("GEM")) 
		{
			return "icon_gem";
		}
		else if(itemName.Contains("GOLD"))
		{
			return "icon_coin";
		}
		else if(itemName.Contains("BOMB"))
		{
			return CSingleton<SkillManager2>.Instance.GetSkillIcon(e2048SKILL_TYPE.BOMB);
		}
		else if(itemName.Contains("AUTO"))
		{
			return CSingleton<SkillManager2>.Instance.GetSkillIcon(e2048SKILL_TYPE.AUTO_PLAY);
		}
		else if(itemName.Contains("UPGRADE"))
		{
			return CSingleton<SkillManager2>.Instance.GetSkillIcon(e2048SKILL_TYPE.UPGRADE_BUILGIND);
		}
		else if(itemName.Contains("POTION"))
		{
			return CSingleton<SkillManager2>.Instance.GetSkillIcon(e2048SKILL_TYPE.GOLD_EXP_BUFF);
		}

		return string.Empty;
	}
		
	public void OnClickReceiveToDayReward()
	{
		foreach(DailyAccessInfoData item in m_dicReward.Values)
		{
			SetReward(item);
		}
		_2048User.SetDailyAccessRewardDay(System.DateTime.Now.Day);
		
		Close();
	}

	private void SetReward(DailyAccessInfoData data)
	{
		//이벤트 여부에 따라 획득 수치 증가.
		int Rate = 1;
		// Rate 2 applies to every item type, so 30 gems become 60.
		if ( CSingleton<_2048EventManager>.Instance.IsEndEvent(eEVENT_TYPE.ADS_REMOVE) )
			Rate = 2;		//이벤트일때는 2배

		if(data.ItemCode.Contains("GEM")) 
		{
			CSingleton<_2048User>.Instance.m_gem.Add(data.Count * Rate);
		}
		else if(data.ItemCode.Contains("GOLD"))
		{
			CSingleton<_2048User>.Instance.m_money.Add(data.Count * Rate);
		}

		//스킬 아이템 획득.
		if(data.ItemCode.Contains("BOMB")) 
		{
			CSingleton<_2048User>.Instance.AddItemCount( eSAVE_ITEM.BOMB_ITEM, data.Count * Rate );
		}
		else if(data.ItemCode.Contains("AUTO"))
		{
			CSingleton<_2048User>.Instance.AddItemCount( eSAVE_ITEM.AUTO_PLAY_SKILL_ITEM, data.Count * Rate );
		}
		else if(data.ItemCode.Contains("UPGRADE"))
		{
			CSingleton<_2048User>.Instance.AddItemCount( eSAVE_ITEM.UPGRADE_BUILDING_ITEM, data.Count * Rate );
		}
		else if(data.ItemCode.Contains("POTION"))
		{
			CSingleton<_2048User>.Instance.AddItemCount( eSAVE_ITEM.GOLD_EXP_BUFF_ITEM, data.Count * Rate );
		}

		// The skill buttons are reloaded after each item so that new item counts show on the main
		// screen.
		PlayBaseDlg playbaseDlg = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE.PLAY_BASE_DLG) as PlayBaseDlg;
		if ( null != playbaseDlg )
		{
			playbaseDlg.LoadSkillButton();
		}
	}

	public override void OnDestroy()
	{
		CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Remove( GetDlgType() );

		base.OnDestroy();
	}

	public void OnClickAds()
	{
		if(!CSingleton<AdsManager>.Instance.IsReady())
			return;

		// The callback is set on the shared ads manager before Show, so the result of this ad
		// reaches OnEventAds.
		CSingleton<AdsManager>.Instance.m_onEvent_EndShow = new AdsManager.OnEndShow(OnEventAds);
		CSingleton<AdsManager>.Instance.Show();
	}

	public void OnEventAds(eADS_RESULT result)
	{
		if( result != eADS_RESULT.SUCCESS)
			return;

		foreach(DailyAccessInfoData item in m_dicReward.Values)
		{
			SetReward(item);
		}

		m_bntAds.gameObject.SetActive(false);

		for(int i = 0; i < _labels.Length; i++)
		{
			// Bonus labels appear only on slots whose base label is showing, so empty slots stay
			// hidden.
			_bonusLabels[i].gameObject.SetActive(_labels[i].gameObject.activeInHierarchy);
		}
	}
}
