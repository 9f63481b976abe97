/*
 * Shows one soldier's icon and equipped weapon and armor, and sends taps to the inventory, item
 * info, level-up and evolution dialogs. SetChar stores the character and a not-mine flag. When the
 * flag is set, the reinforce and evolution buttons are hidden and every click handler returns
 * without acting. When this dialog is destroyed, it also closes any open inventory dialog.
 */
using UnityEngine;

public class SoldierInfoDlg : DlgBase {

	public SoldierIcon		m_soldierIcon;

	public ItemSlotScript	ItemWeaponSlot;
	public ItemSlotScript	ItemArmorSlot;
	public ItemSlotScript	ItemAccessorySlot;

	public UIButton			m_btReinforce;
	public UIButton			m_btEvolution;


	CharBase				m_charBase;
	/// <summary>
	/// Set by SetChar; when true, every click handler returns at once.
	/// </summary>
	bool					m_isNotMySoldier;
	public System.Collections.Generic.List<UILabel>			m_lbListSoldierOption = new System.Collections.Generic.List<UILabel>();

	void Awake () {
		InitDlgBase(eDLG_TYPE.SOLDIER_INFO_DLG, DLG_POSITION.MIDDLE);
	}



	public void SetChar (CharBase charBase, bool isNotMySoldier = false) {
		m_soldierIcon.SetChar(charBase);
		m_charBase = charBase;
		m_isNotMySoldier = isNotMySoldier;

		PlayerSoldier soldierInfo = m_charBase as PlayerSoldier;
		// Fills the equipment slots only for player soldiers; other characters leave the slots as
		// they were.
		if( soldierInfo != null)
		{
			ItemWeaponSlot.SetItem( soldierInfo.GetEquip(eEQUIP_TYPE.WEAPON) );
			ItemArmorSlot.SetItem( soldierInfo.GetEquip(eEQUIP_TYPE.ARMOR) );
		}


		if(isNotMySoldier)
		{
			m_btReinforce.gameObject.SetActive(false);
			m_btEvolution.gameObject.SetActive(false);
		}


	}

	public void Reflash()
	{
		// Reapplies the stored character and flag so the slots show the current equipment.
		SetChar( m_charBase, m_isNotMySoldier);
	}
		
	public void OnClickWeapon() {

		if(m_isNotMySoldier)
		{
			return;
		}

		PlayerSoldier soldierInfo = m_charBase as PlayerSoldier;
		if( soldierInfo == null )
		{
			return;
		}

		// Opens the inventory in weapon-equip mode. If a weapon is equipped, it also opens that
		// item's info for this soldier.
		InventoryDlg inventoryDlg = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE.INVENTORY_DLG) as InventoryDlg;
		if( inventoryDlg != null )
		{
			inventoryDlg.SetCharEquipMode(soldierInfo, eINVEN_TYPE.WEAPON);
		}
		Item wp = soldierInfo.GetEquip( eITEM_POSTYPE.EQUIP_WEAPON);
		if( wp != null)
		{
			ItemInfoDlg itemInfo = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE.ITEMINFO_DLG) as ItemInfoDlg;
			if(itemInfo != null)
			{
				itemInfo.SetItem( wp );
				itemInfo.SetSoldier( m_charBase as PlayerSoldier);
			}
		}



	}
	

	public void OnClickArmor() {


		if(m_isNotMySoldier)
		{
			return;
		}

		PlayerSoldier soldierInfo = m_charBase as PlayerSoldier;
		if( soldierInfo == null )
		{
			return;
		}

		InventoryDlg inventoryDlg = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE.INVENTORY_DLG) as InventoryDlg;
		if( inventoryDlg != null )
		{
			inventoryDlg.SetCharEquipMode(soldierInfo, eINVEN_TYPE.ARMOR);
		}

		// Works like the weapon handler, using the armor slot and armor inventory mode.
		Item ampdItem = soldierInfo.GetEquip( eITEM_POSTYPE.EQUIP_ARMOR);
		if( ampdItem != null)
		{
			ItemInfoDlg itemInfo = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE.ITEMINFO_DLG) as ItemInfoDlg;
			if(itemInfo != null)
			{
				itemInfo.SetItem( ampdItem );
				itemInfo.SetSoldier( m_charBase as PlayerSoldier);
			}
		}

		
	}
	
	public void OnClickAccessory() {


		if(m_isNotMySoldier)
		{
			return;
		}

		PlayerSoldier soldierInfo = m_charBase as PlayerSoldier;
		if( soldierInfo == null )
		{
			return;
		}
		
	}

	public void OnClickLevelUp()
	{


		if(m_isNotMySoldier)
		{
			return;
		}

		// Passes the stored character to the character manager; unlike the equipment handlers, it
		// does not require a PlayerSoldier.
		CSingleton<CharManager>.Instance.SolLevelUp(m_charBase);


	}

	public void OnClickReinforce()
	{
		if(m_isNotMySoldier)
		{
			return;
		}

		// Only redraws the dialog from the stored character.
		Reflash ();

	}

	public void OnClickEvolution()
	{
		if(m_isNotMySoldier)
		{
			return;
		}

		PlayerSoldier soldierInfo = m_charBase as PlayerSoldier;
		if( soldierInfo == null )
		{
			return;
		}

		// Evolution applies only to player soldiers; the opened dialog receives that soldier.
		SoldierEvolutionDlg soldierEvolutionDlg = CSingleton<DlgManager>.Instance.LoadDlg( eDLG_TYPE.SOLDIER_EVOLUTION_DLG) as SoldierEvolutionDlg;
		if( soldierEvolutionDlg != null )
		{
			soldierEvolutionDlg.SetSoldier(soldierInfo);
		}

	}

	public override void OnDestroy() {

		base.OnDestroy();
		// Runs the base cleanup first, then closes an inventory dialog an equipment handler may
		// have opened.
		InventoryDlg inventoryDlg = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE.INVENTORY_DLG) as InventoryDlg;
		if( inventoryDlg != null )
		{
			inventoryDlg.Close();
		}

	}

}
