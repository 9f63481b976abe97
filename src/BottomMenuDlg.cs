/*
 * Bottom tab bar that switches between five main dialogs. Awake registers it, hooks CallBack into
 * the TapUI component's callback and records the five tab dialog types. Every tab change first
 * hides all five, then, if the tab was switched on, loads or reopens the one that matches the
 * tab's text.
 */
using UnityEngine;
using System.Collections.Generic;

public class BottomMenuDlg : DlgBase 
{
	private TapUI m_tapUI = null;
	/// <summary>
	/// Every dialog a tab can open; SetAllDisable hides exactly these.
	/// </summary>
	private List<eDLG_TYPE> m_listDlg = new List<eDLG_TYPE>();

	public void Awake()
	{
		InitDlgBase(eDLG_TYPE.BOTTOM_MENU_DLG);

		m_tapUI = GetComponent<TapUI>();
		if(m_tapUI != null)
		{
			// If there is no TapUI component, no callback is set and tab changes never reach
			// CallBack.
			m_tapUI.collback = CallBack;
		}

		m_listDlg.Add(eDLG_TYPE.PRODUCTION_DLG);
		m_listDlg.Add(eDLG_TYPE.INN_DLG);
		m_listDlg.Add(eDLG_TYPE.BARRACK_DLG);
		m_listDlg.Add(eDLG_TYPE.DUNGEON_DLG);
		m_listDlg.Add(eDLG_TYPE.SHOP_DLG);

	}
	

	/// <summary>
	/// Sends the call on to the tab component. Barrack and dungeon dialogs call this when they are
	/// destroyed.
	/// </summary>
	public void SetButtonDisable()
	{
		m_tapUI.SetAllDisable();
	}

	public void SetAllDisable()
	{
		for(int i = 0; i < m_listDlg.Count; i++)
		{
			eDLG_TYPE eDlg = m_listDlg[i];
			// ShowDlg with false only deactivates a dialog that is already registered; it never
			// loads one.
			CSingleton<DlgManager>.Instance.ShowDlg(eDlg, false);
		}
	}

	public void CallBack(string collbackText, bool isOn)
	{
		// Hides everything before checking isOn, so switching a tab off leaves no main dialog
		// showing.
		SetAllDisable();

		if (isOn == false)
			return;
		
		// Upper-casing makes the match case-insensitive, e.g. "Forge" opens PRODUCTION_DLG. Text
		// that matches no branch leaves all five hidden.
		collbackText = collbackText.ToUpper();

		if(collbackText == "FORGE")
		{
			CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE.PRODUCTION_DLG);
		}
		else if(collbackText == "INN")
		{
			CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE.INN_DLG);
		}
		else if(collbackText == "BARRACK")
		{
			CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE.BARRACK_DLG);
		}
		else if(collbackText == "DUNGEON")
		{
			CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE.DUNGEON_DLG);
		}
		else if(collbackText == "SHOP")
		{
			CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE.SHOP_DLG);
		}
	}
	
}
