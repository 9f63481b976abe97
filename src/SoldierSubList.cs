/*
 * One row of the soldier list. SetBaseData stores the character and its id, shows the character in
 * the item slot and translates the button label. A tap passes the character to the open list
 * dialog's OnClickSelect.
 */
using UnityEngine;

public class SoldierSubList : MonoBehaviour {


	public UIButton	m_btLevelUp;

	public ItemSlotScript	m_itemSlot;

	public UILabel				m_lbButtonText;

	long 		m_charID;
	CharBase	m_charBase;


	public void SetBaseData( long charID, CharBase charBase)
	{
		m_charID	= charID;
		m_charBase	= charBase;

		m_itemSlot.SetChar(charBase);

		// Uses the label's current text as the lookup key and replaces it with the result.
		m_lbButtonText.text		= CSingleton<TextManager>.Instance.GetText(m_lbButtonText.text);

	}

	public void	OnClickSelect()
	{
		SoldierListDlg soldierListDlg = CSingleton<DlgManager>.Instance.GetDlg(eDLG_TYPE.SOLDIER_LIST_DLG) as SoldierListDlg;
		if( soldierListDlg == null)
		{
			return;
		}

		soldierListDlg.OnClickSelect(m_charBase);

	}



}
