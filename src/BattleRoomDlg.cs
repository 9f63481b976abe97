/*
 * Registers the battle room dialog under its own type with DLG_POSITION.NONE, so it keeps its
 * current parent.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleRoomDlg : DlgBase 
{
	List<ItemSlotScript>	m_EnemySlot = new List<ItemSlotScript>();
	List<ItemSlotScript>	m_SoldierSlot = new List<ItemSlotScript>();
	
	private void Awake()
	{
		InitDlgBase(eDLG_TYPE.BATTLEROOM_DLG, DLG_POSITION.NONE);
	}
}
