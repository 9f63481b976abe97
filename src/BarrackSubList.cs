/*
 * Fills one barrack row from a soldier: the icon, and the gold cost that SolEmployManager gives
 * for the soldier's level and grade. Clicking the icon opens the soldier info dialog for the
 * stored soldier, and the level-up button passes the stored soldier to CharManager.
 */
using UnityEngine;

public class BarrackSubList : MonoBehaviour 
{
	public UIButton		m_btLevelUp 	= null;
	public ItemSlotScript m_soldierIcon	= null;
	public UILabel		m_lbName		= null;
	public UISprite		m_spGrade		= null;
	public UILabel		m_lbNeedGold	= null;
	
	private long		m_charID		= 0;
	private CharBase	m_charBase		= null;
	
	public void SetBaseData(long charID, CharBase charBase)
	{
		m_charID = charID;
		m_charBase = charBase;

		m_soldierIcon.SetChar(charBase);
		// Routes icon clicks to OnClickSoldierInfo, which opens the info dialog for m_charBase.
		m_soldierIcon.SetDelegate(OnClickSoldierInfo);
		
		long employGold = CSingleton<SolEmployManager>.Instance.GetEmployGold(charBase.GetLevel(), charBase.m_grade);
		m_lbNeedGold.text = employGold.ToString();
	}
	
	/// <summary>
	/// Does nothing until SetBaseData has run once. It re-applies the stored soldier, using the ID
	/// held on that soldier rather than m_charID.
	/// </summary>
	public void Reflash()
	{
		if(m_charBase == null)
			return;
		
		SetBaseData(m_charBase.m_charID, m_charBase);
	}
	
	public void OnClickLevelUp()
	{
		CSingleton<CharManager>.Instance.SolLevelUp(m_charBase);		
	}
	
	/// <summary>
	/// The soldier passed in is not used; the dialog shows the soldier stored by SetBaseData.
	/// Returns quietly if the dialog cannot be loaded.
	/// </summary>
	public void OnClickSoldierInfo(CharBase charBase)
	{
		SoldierInfoDlg dlg = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE.SOLDIER_INFO_DLG) as SoldierInfoDlg;
		if(dlg == null)
			return;
		
		dlg.SetChar(m_charBase, false);
	}
}
