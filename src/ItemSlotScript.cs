/*
 * Drives one NGUI slot widget that shows either a character or an item, writing only the labels
 * and sprites that are assigned and skipping the rest. Init blanks the slot, and the SetChar and
 * SetItem overloads refill it, calling Init when they are given null. UpdateChar, the bar updates
 * and UpdateBuff read the stored m_charBase, so they only show something after SetChar has stored
 * a character. A click hands the stored item or character to whichever delegate was registered,
 * and the item delegate takes priority.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemSlotScript : MonoBehaviour
{
	/// <summary>
	/// Callback types for OnClick. The slot holds at most one of each, and the later SetDelegate
	/// call of the same kind replaces the earlier one.
	/// </summary>
	public delegate void ItemClickEventDelegate(Item item);
	public delegate void CharClickEventDelegate(CharBase item);

	public UISprite m_spIcon;
	public UISprite m_spBG;
	public UILabel m_lbIconOverLevel;
	public UILabel m_lbIconOverGrade;
	public UILabel m_lbName;
	public UILabel m_lbCount;
	public UISprite m_spGrade;
	public UISprite m_spGradeBG;
	public UILabel m_lbLevel;
	public UILabel m_lbAttack;
	public UILabel m_lbCriticalRate;
	public UILabel m_lbCriticalDamage;
	public UILabel m_lbHP;
	public UILabel m_lbDefence;
	public UILabel m_lbMagicDefence;
	public UISprite m_spNeedCount_OK;
	public UISprite m_spNeedCount_NOT;
	public UILabel m_lbInven_Need_Count;
	public UISprite m_spCharDead;
	public GaugeBarScript m_GaugeBarCharHP;
	public GaugeBarScript m_GaugeBarCharMP;
	public GaugeBarScript m_GaugeBarCharEXP;
	public List<UISprite> m_spBuffIcon = new List<UISprite>();

	/// <summary>
	/// If both delegates are set, OnClick only ever invokes this one.
	/// </summary>
	private ItemClickEventDelegate m_itemClickEventDelgate = null;
	private CharClickEventDelegate m_charClickEventDelgate = null;

	/// <summary>
	/// Set by SetChar and cleared to null by SetChar(null). The HP, MP, EXP and buff updates all
	/// return early while this is null.
	/// </summary>
	[HideInInspector] public CharBase m_charBase = null;
	/// <summary>
	/// Set by SetItem(Item). SetNeedItemCount and ShowItemOverLevelToCount do nothing unless it is
	/// non-null and valid.
	/// </summary>
	[HideInInspector] public Item m_item = null;
	[HideInInspector] public int m_invenIndex;

	/// <summary>
	/// 초기화.
	/// </summary>
	public void Init()
	{
		// m_spIcon is used without a null check here and in SetIcon, so every slot prefab must
		// assign it.
		GameTool.SetSprite(m_spIcon.gameObject, "Atlas/CharAtlas", string.Empty);

		if( m_lbIconOverLevel != null ) m_lbIconOverLevel.gameObject.SetActive(false);
		if( m_lbIconOverGrade != null ) m_lbIconOverGrade.gameObject.SetActive(false);
		if( m_spGrade != null ) GameTool.SetSprite(m_spGrade.gameObject, "Atlas/PlayAtlas", string.Empty);
		// Resets the background to the empty frame, while the grade sprite is blanked.
		if( m_spBG != null ) GameTool.SetSprite(m_spBG.gameObject, "Atlas/PlayAtlas", "frame_empty");

		if( m_lbName != null ) m_lbName.text = string.Empty;
		if( m_lbCount != null ) m_lbCount.text = string.Empty;
		if( m_lbLevel != null ) m_lbLevel.text = string.Empty;

		if( m_lbAttack != null ) m_lbAttack.text = string.Empty;
		if( m_lbCriticalRate != null ) m_lbCriticalRate.text = string.Empty;
		if( m_lbCriticalDamage != null ) m_lbCriticalDamage.text = string.Empty;

		if( m_lbHP != null ) m_lbHP.text = string.Empty;
		if( m_lbDefence != null ) m_lbDefence.text = string.Empty;
		if( m_lbMagicDefence != null ) m_lbMagicDefence.text = string.Empty;

		if( m_spNeedCount_OK != null ) m_spNeedCount_OK.gameObject.SetActive(false);
		if( m_spNeedCount_NOT != null ) m_spNeedCount_NOT.gameObject.SetActive(false);

		if( m_spCharDead != null ) m_spCharDead.gameObject.SetActive(false);
	}
	/// <summary>
	/// 아이콘을 설정한다.
	/// </summary>
	/// <param name="atlasPath">Atlas path.</param>
	/// <param name="imgPath">Image path.</param>
	public void SetIcon(string atlasPath, string imgPath)
	{
		// Also copies the image into the UIButton's normalSprite. Otherwise the button would put
		// back its old sprite when it returns to the normal state.
		GameTool.SetSprite(m_spIcon.gameObject, atlasPath, imgPath);

		UIButton uiButton = m_spIcon.GetComponent<UIButton>();
		if( uiButton != null )
		{
			uiButton.normalSprite = imgPath;
		}
	}
	/// <summary>
	/// Set character infomation.
	/// </summary>
	/// <param name="charBase">Char base.</param>
	public void SetChar(CharBase charBase)
	{
		// The character is stored before the null check, so SetChar(null) also clears the
		// reference that the update methods read.
		m_charBase = charBase;

		if( charBase == null )
		{
			Init();
			return;
		}

		SetIcon("Atlas/CharAtlas", charBase.m_kindInfoData.CharImg);

		if( m_lbName != null ) m_lbName.text = charBase.m_kindInfoData.GetName();
		// The level text comes from the localized interface text table, with the level filled in
		// as the "count" argument.
		if( m_lbLevel != null ) m_lbLevel.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, 15, new object[] { "count", charBase.GetLevel() });

		if( m_lbAttack != null ) m_lbAttack.text = charBase.m_damage.ToString();
		if( m_lbCriticalRate != null ) m_lbCriticalRate.text = charBase.m_criticalRate.ToString();
		if( m_lbCriticalDamage != null ) m_lbCriticalDamage.text = charBase.m_criticalDamage.ToString();

		if( m_lbHP != null ) m_lbHP.text = charBase.m_hp.ToString();
		if( m_lbDefence != null ) m_lbDefence.text = charBase.m_defence.ToString();
		if( m_lbMagicDefence != null ) m_lbMagicDefence.text = charBase.m_magicDefence.ToString();

		if( m_spGrade != null )
		{
			// The grade star and the grade background are only applied when a grade sprite exists
			// and the grade lookup succeeds. Otherwise they keep whatever they showed before.
			SOLGRADE_INFO solGradeInfo = CSingleton<CharManager>.Instance.GetSolGradeData(charBase.m_grade);
			if( solGradeInfo != null )
			{
				GameTool.SetSprite(m_spGrade.gameObject, "Atlas/PlayAtlas", solGradeInfo.StarImage);
				if( m_spBG != null ) GameTool.SetSprite(m_spBG.gameObject, "Atlas/PlayAtlas", solGradeInfo.GradeBGImage);
			}
		}

		if( m_spCharDead != null ) 
		{
			m_spCharDead.gameObject.SetActive(m_charBase.IsDie());
		}

		// Refreshes the dead marker again, along with the HP and EXP bars. The MP bar and the buff
		// icons are not refreshed here.
		UpdateChar();
	}
	/// <summary>
	/// Set character infomation.
	/// </summary>
	/// <param name="charCode">Char code.</param>
	/// <param name="solGrade">Sol grade.</param>
	public void SetChar(string charCode, byte solGrade)
	{
		// Unlike the CharBase overload, this does not store a character, so the bar and buff
		// updates will not react to this display.
		Init();

		CHARKIND_INFO info = CSingleton<CharManager>.Instance.GetCharKind_Info(charCode);
		// An unknown code leaves the slot in the blank state that Init produced.
		if( info == null ) return;

		if( m_lbName != null ) m_lbName.text = info.GetName();
		SetIcon("Atlas/CharAtlas", info.CharImg);

		SOLGRADE_INFO solGradeInfo = CSingleton<CharManager>.Instance.GetSolGradeData(solGrade);
		if( solGradeInfo != null )
		{
			GameTool.SetSprite(m_spBG.gameObject, "Atlas/PlayAtlas", solGradeInfo.GradeBGImage);
		}
	}
	/// <summary>
	/// Set item infomation.
	/// </summary>
	/// <param name="item">Item.</param>
	public void SetItem(Item item)
	{
		// Stored before the null check, as in SetChar, so SetItem(null) both blanks the slot and
		// drops the item reference.
		m_item = item;

		if( item == null )
		{
			Init();
			return;
		}

		SetIcon("Atlas/ItemAtlas", item.GetImgCode());

		if( m_lbName != null ) m_lbName.text = item.GetItemName();
		if( m_lbLevel != null ) m_lbLevel.text = string.Format("Lv.{0}", item.GetItemLevel());
		if( m_lbIconOverLevel != null ) m_lbIconOverLevel.text = string.Format("Lv.{0}", item.GetItemLevel());
		if( m_lbCount != null ) m_lbCount.text = item.m_itemCount.ToString();

		// Attack and critical labels are only filled for weapon types, and the HP and defence
		// labels only for armor types. A type that is neither keeps the empty text from an earlier
		// Init.
		if( ItemDefine.IsWeaponType(item.GetItemData().eItemType) == true )
		{
			if( m_lbAttack != null ) m_lbAttack.text = item.m_damage.ToString();
			if( m_lbCriticalRate != null ) m_lbCriticalRate.text = string.Empty;
			if( m_lbCriticalDamage != null ) m_lbCriticalDamage.text = item.GetItemData().CriticalDamage.ToString();
		}

		if( ItemDefine.IsArmorType(item.GetItemData().eItemType) == true )
		{
			if( m_lbHP != null ) m_lbHP.text = item.m_addHP.ToString();
			if( m_lbDefence != null ) m_lbDefence.text = item.m_defence.ToString();
			if( m_lbMagicDefence != null ) m_lbMagicDefence.text = item.m_magicDefence.ToString();
		}

		// The grade background is only swapped when the slot has a grade sprite. A slot with only
		// a background sprite keeps its current frame.
		if( m_spGrade != null && m_spBG != null )
		{
			GameTool.SetSprite(m_spBG.gameObject, "Atlas/PlayAtlas", item.m_gradeData.GradeImageBG);
		}
	}
	/// <summary>
	/// Set item infomation.
	/// </summary>
	/// <param name="ItemUnique">Item unique.</param>
	public void SetItem(int ItemUnique)
	{
		// Sets only the icon and the name. It does not touch m_item or the other labels, so call
		// Init first if the slot showed something else.
		ITEM_INFO itemInfo = CSingleton<ItemManager>.Instance.GetItemInfoData(ItemUnique);
		if( itemInfo == null ) return;

		SetIcon("Atlas/ItemAtlas", itemInfo.ImgCode);

		if( m_lbName != null ) m_lbName.text = itemInfo.GetItemName();
	}
	/// <summary>
	/// Set need item count.
	/// </summary>
	/// <param name="needCount">Need count.</param>
	public void SetNeedItemCount(int needCount)
	{
		// Reads the stored item only for its unique id. The current count comes from the
		// inventory, and 0 is used when the inventory has no valid stack of it.
		if( m_item == null || m_item.IsValid() == false ) return;

		int curCount = 0;
		Item invenItem = CSingleton<InventoryManager>.Instance.GetInvenItemByUnique(m_item.GetItemUnique());
		if( invenItem != null && invenItem.IsValid() == true ) curCount = invenItem.m_itemCount;

		// The OK marker shows when the owned count covers the need. For example, owning 5 of a
		// needed 3 shows OK, and owning 2 of a needed 3 shows NOT.
		if( needCount <= curCount )
		{
			if( m_spNeedCount_OK != null ) m_spNeedCount_OK.gameObject.SetActive(true);
			if( m_spNeedCount_NOT != null ) m_spNeedCount_NOT.gameObject.SetActive(false);
		}
		else
		{
			if( m_spNeedCount_OK != null ) m_spNeedCount_OK.gameObject.SetActive(false);
			if( m_spNeedCount_NOT != null ) m_spNeedCount_NOT.gameObject.SetActive(true);
		}

		if( m_lbInven_Need_Count != null )
		{
			m_lbInven_Need_Count.gameObject.SetActive(true);

			// Shows the owned and needed counts as "cur/need" behind an NGUI color tag. For
			// example, owning 2 of a needed 3 gives "2/3".
			m_lbInven_Need_Count.text = string.Format("[ff0000]{0}/{1}", curCount, needCount);
		}
	}
	/// <summary>
	/// Show item over level.
	/// </summary>
	public void ShowItemOverLevelToCount()
	{
		if( m_item == null || m_item.IsValid() == false ) return;
		if( m_lbIconOverLevel == null ) return;

		// Reuses the over-level label to show the stack count instead of the level.
		m_lbIconOverLevel.gameObject.SetActive(true);
		m_lbIconOverLevel.text = m_item.m_itemCount.ToString();
	}
	/// <summary>
	/// Set depth.
	/// </summary>
	/// <param name="depth">Depth.</param>
	public void SetDepth(int depth)
	{
		// Needs a UISprite on the slot's own GameObject. The children are stacked above it in a
		// fixed order: with depth 10, the background gets 11, the icon 12, the grade label 13 and
		// the level label 14.
		UISprite selfSprite = this.gameObject.GetComponent<UISprite>();

		selfSprite.depth = depth;
		if( m_spBG != null ) m_spBG.depth = depth + 1;
		if( m_spIcon != null ) m_spIcon.depth = depth + 2;
		if( m_lbIconOverGrade != null ) m_lbIconOverGrade.depth = depth + 3;
		if( m_lbIconOverLevel != null ) m_lbIconOverLevel.depth = depth + 4;
	}
	/// <summary>
	/// Update character.
	/// </summary>
	public void UpdateChar()
	{
		if( m_spCharDead != null && m_charBase != null ) 
		{
			m_spCharDead.gameObject.SetActive(m_charBase.IsDie());
		}

		UpdateHPBar();
		UpdateEXPBar();
	}
	/// <summary>
	/// Update HP bar.
	/// </summary>
	public void UpdateHPBar()
	{
		if( m_GaugeBarCharHP == null || m_charBase == null ) return;

		m_GaugeBarCharHP.UpdateNum(m_charBase.m_hp, m_charBase.m_maxHP);
	}
	/// <summary>
	/// Update MP bar.
	/// </summary>
	public void UpdateMPBar()
	{
		if( m_GaugeBarCharMP == null || m_charBase == null ) return;

		// Not called from UpdateChar, so the MP bar only changes when this is called directly.
		m_GaugeBarCharMP.UpdateNum(m_charBase.m_mp, m_charBase.m_maxMP);
	}
	/// <summary>
	/// Update EXP bar.
	/// </summary>
	public void UpdateEXPBar()
	{
		if( m_GaugeBarCharEXP == null || m_charBase == null ) return;

		// Only PlayerSoldier carries experience. The bar is filled against the experience value of
		// its current level data.
		PlayerSoldier player = m_charBase as PlayerSoldier;
		if( player == null ) return;

		m_GaugeBarCharEXP.UpdateNum(player.m_exp, player.m_levelExpData.Exp);
	}
	/// <summary>
	/// Updates the buff icons.
	/// </summary>
	public void UpdateBuff()
	{
		// Fills the icons in order: normal buffs, then endure buffs, then aura buffs, one icon per
		// buff. For example, with 3 icons, 2 buffs and 2 endure buffs, it fills icons 0 to 2 and
		// stops at the fourth buff.
		if( m_spBuffIcon.Count <= 0 || m_charBase == null ) return;

		int iIconIndex = 0;

		for( int i=0; i<m_charBase.m_listBuff.Count; i++ )
		{
			if( SetBuffIcon(iIconIndex, "") == false ) return;
			iIconIndex++;
		}

		for( int i=0; i<m_charBase.m_listEndureBuff.Count; i++ )
		{
			if( SetBuffIcon(iIconIndex, "") == false ) return;
			iIconIndex++;
		}

		for( int i=0; i<m_charBase.m_listAuraBuff.Count; i++ )
		{
			if( SetBuffIcon(iIconIndex, "") == false ) return;
			iIconIndex++;
		}
	}

	private bool SetBuffIcon(int index, string texture)
	{
		// Returns false once all icon sprites are used, which ends UpdateBuff.
		if( index >= m_spBuffIcon.Count ) return false;

		GameTool.SetSprite(m_spBuffIcon[index].gameObject, "Atlas/PlayAtlas", texture, true);

		return true;
	}
	/// <summary>
	/// Set delegate click event.
	/// </summary>
	/// <param name="eventDelgate">Event delgate.</param>
	public void SetDelegate(ItemClickEventDelegate eventDelgate)
	{
		m_itemClickEventDelgate = eventDelgate;
	}
	/// <summary>
	/// Set delegate click event.
	/// </summary>
	/// <param name="eventDelgate">Event delgate.</param>
	public void SetDelegate(CharClickEventDelegate eventDelgate)
	{
		m_charClickEventDelgate = eventDelgate;
	}
	/// <summary>
	/// On click item.
	/// </summary>
	public void OnClick()
	{
		// An empty slot ignores clicks.
		if( m_item == null && m_charBase == null ) 
		{
			return;
		}

		if( m_itemClickEventDelgate != null )
		{
			m_itemClickEventDelgate(m_item);
		}
		else if( m_charClickEventDelgate != null )
		{
			m_charClickEventDelgate(m_charBase);
		}
	}
}
