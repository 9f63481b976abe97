/*
 * Shows one item's details (name, grade, level, stats and option lines) and offers actions on it.
 * Awake hides the optional buttons and labels, and SetItem fills them and re-shows what the item
 * supports. SetSoldier reads m_item, so it needs SetItem first; it enables equipping or taking off
 * for that soldier. The action buttons hand the item to the break/sell or reinforce dialogs, use
 * it, or equip it, and most of them then close this dialog.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using DEFINE;

public class ItemInfoDlg : DlgBase
{
    private Item m_item;
    
    public ItemSlotScript m_itemSlot;
    public UILabel m_lbItemName;
    public UILabel m_lbGrade;
    public UILabel m_lbLevel;
    public UILabel m_lbAttack;
    public UILabel m_lbDefence;
    public UILabel m_lbAttackSpeed;
    public UIButton m_btBreak;
    public UIButton m_btReinforce;
    public UIButton m_btUse;
    public UIButton m_btEquip;
    public UILabel m_lbEquip;

    public List<UILabel> m_lbBaseOption = new List<UILabel>();
    public List<UILabel> m_lbSubOption = new List<UILabel>();


    /// <summary>
    /// When set before Awake runs, InitDlgBase is skipped.
    /// </summary>
    [HideInInspector]
    public bool isSubDlg = false;

    /// <summary>
    /// Set by SetSoldier; while null, OnClickEquip does nothing.
    /// </summary>
    private PlayerSoldier m_soldier = null;
#region method
	void Awake()
    {
        if (isSubDlg == false)
	        InitDlgBase(eDLG_TYPE.ITEMINFO_DLG,DLG_POSITION.MIDDLE);

        if (m_lbAttackSpeed != null)
            m_lbAttackSpeed.gameObject.SetActive(false);

        if (m_btBreak != null)
            m_btBreak.gameObject.SetActive(false);

        if (m_btReinforce != null)
            m_btReinforce.gameObject.SetActive(false);

        for (int i = 0; i < m_lbBaseOption.Count; i++)
        {
            if (m_lbBaseOption[i] == null)  continue;
            m_lbBaseOption[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < m_lbSubOption.Count; i++)
        {
            if (m_lbSubOption[i] == null) continue;
            m_lbSubOption[i].gameObject.SetActive(false);
        }

        if (m_btEquip != null)
            m_btEquip.gameObject.SetActive(false);
    }

    public void SetItem(Item item)
    {
        m_item = item;

        // The item is dereferenced without a null check here and below, so it must be non-null.
        m_itemSlot.SetItem(item);

        if (m_btBreak != null)
            m_btBreak.gameObject.SetActive(item.IsCanBreak());

        if (m_btReinforce != null)
            m_btReinforce.gameObject.SetActive(item.IsCanReinforce());

        if (m_lbGrade != null)
            m_lbGrade.text = item.m_eItemGrade.ToString();

        if (m_lbLevel != null)
            m_lbLevel.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, 15, "count", item.GetItemLevel());

        if (m_lbAttack != null)
            m_lbAttack.text = item.m_damage.ToString();

        if (m_lbDefence != null)
            m_lbDefence.text = item.m_defence.ToString();

        // The use button is only ever hidden here, never shown, so for usable items it keeps
        // whatever state it already had.
        if (m_btUse != null)
       {
           if (item.GetItemData().bIsUseItem == false)
               m_btUse.gameObject.SetActive(false);
       }

		m_lbItemName.text = item.GetItemName();
		
		SetSubOption(item);
		SetBaseOption(item);	
		
	}
		
	public void SetSubOption(Item item)
	{
		// Bounded by both lists, so options beyond the label count are not shown. A null entry
		// leaves its label hidden.
		for(int i=0;i < m_lbSubOption.Count && i < item.m_listOption.Count;i++)
		{
			if(m_lbSubOption[i] == null || item.m_listOption[i] == null)
				continue;
			
			m_lbSubOption[i].gameObject.SetActive(true);			
			m_lbSubOption[i].text = CSingleton<OptionManager>.Instance.GetOptionToolTipText(item.m_listOption[i].eOptionType,item.m_listOption[i].Value);
			
		}
	}
	
	//Main Option
	public void SetBaseOption(Item item)
	{
		//Speed
		if(m_lbAttackSpeed != null && item.GetItemData().AttackSpeed > 0)
		{
			m_lbAttackSpeed.gameObject.SetActive(true);
			
			// Shown only for a positive attack speed; otherwise it stays hidden from Awake.
			m_lbAttackSpeed.text = string.Format("Attack Speed {0}",item.GetItemData().AttackSpeed);
		}
		
		// Only non-zero stats take a label, packed in order. For damage 0, CriticalDamage 1500 and
		// defence 20, label 0 reads "Critical Damage 15%" and label 1 reads "Defence 20".
		int index = 0;
		
		if(item.m_damage !=  0)
			SetBaseOptionLabel(index++, string.Format("Damage {0}",item.m_damage));
		
		if(item.GetItemData().CriticalDamage !=  0)
			SetBaseOptionLabel(index++,string.Format("Critical Damage {0}%",item.GetItemData().CriticalDamage / 100.0f));

		if(item.m_defence !=  0)
			SetBaseOptionLabel(index++, string.Format("Defence {0}",item.m_defence));
		
		if(item.m_addHP !=  0)
			SetBaseOptionLabel(index++, string.Format("HP {0}",item.m_addHP));
		
	}
	
	public void SetBaseOptionLabel(int index,string text)
	{
		// Stats beyond the available labels are dropped.
		if(m_lbBaseOption.Count <= index)
			return;
		
		m_lbBaseOption[index].gameObject.SetActive(true);
		m_lbBaseOption[index].text = text;
	}

    public void OnClickClose()
    {
        Close();
    }
    
	public void OnClickEquip()
	{
		if(m_soldier == null)
			return;
		
		
		//장착하러왔다.
		if((int)m_item.m_ePosType > (int)eTypeIndex.INVEN_SLOT9)
		{
			//착용해라.
			Item item = CSingleton<InventoryManager>.Instance.GetItem(m_item.m_ePosType,m_item.m_invenPosindex);
						
			// Re-reads the inventory to confirm the same item, by ID, still sits at that position.
			if(item == null || item.m_itemID != m_item.m_itemID)
				return;
      
			// A failed equip returns without refreshing other dialogs or closing this one.
			if(m_soldier.SetEquip(m_item,m_item.GetItemTypeInfoData().eEquipType1, true) == false)//첫째칸의 Equip_type으로 일단 착용시킨다.
				return;

		} else {

			//탈착해라
			eEQUIP_TYPE etype =  ItemDefine.GetEquipType(m_item.m_ePosType);
			m_soldier.SetTackOffEquip(etype);

		}


		//공통.
		SoldierInfoDlg soldInfoDlg = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE.SOLDIER_INFO_DLG) as SoldierInfoDlg;
      
		// The soldier info and barrack views refresh only if open.
		if(soldInfoDlg != null)
			soldInfoDlg.Reflash(); 

		BarrackDlg barrackDlg = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE.BARRACK_DLG) as BarrackDlg;

		if(barrackDlg != null)//잠시 Equip화면을 보여준다.
			barrackDlg.SetSolList(m_soldier.m_charID,m_soldier);

		Close();
	}
	
    public void OnClickBreak()
    {
        // Break and sell differ only in mode. AddItem opens the break dialog's info sub dialog
        // when its list was empty, and SetSlotList then shows the item. This dialog closes only
        // when the break dialog loads.
        ItemBreakDlg itemBreakDlg = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE.ITEMBEAK_DLG) as ItemBreakDlg;

        if (itemBreakDlg != null)
        {
            itemBreakDlg.SetMode(true);
            itemBreakDlg.AddItem(m_item);
            itemBreakDlg.SetSlotList();
            Close();
        }
    }

    public void OnClickSell()
    {
        ItemBreakDlg itemBreakDlg = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE.ITEMBEAK_DLG) as ItemBreakDlg;
        
        if (itemBreakDlg != null)
        {
            itemBreakDlg.SetMode(false);
            itemBreakDlg.AddItem(m_item);
            itemBreakDlg.SetSlotList();
            Close();
        }
    }

    public void OnClickReinforce()
    {
        ItemReinforceDlg itemReinforceDlg = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE.ITEM_REINFORCE_DLG) as ItemReinforceDlg;
        
        if (itemReinforceDlg != null)
            itemReinforceDlg.SetItem(m_item, /* false == is sub dlg*/ false);

        // Closes even when the reinforce dialog fails to load.
        Close();
    }

    public void OnClickUse()
    {
        m_item.SetItemUse();
        Close();
    }

    public void SetSoldier(PlayerSoldier soldier)
    {
        if (soldier == null)
            return;

        m_btEquip.gameObject.SetActive(true);
        m_soldier = soldier; // ref

        // Uses the same INVEN_SLOT9 threshold as OnClickEquip to pick text 21 or 22 for the
        // button.
        if ((int)m_item.m_ePosType > (int)eTypeIndex.INVEN_SLOT9)
        {
            m_lbEquip.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, 21);
        }
        else
        {
            m_lbEquip.text = CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, 22);
        }
    }
#endregion method
}
