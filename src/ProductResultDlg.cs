/*
 * Result popup for a finished product: it shows the item handed to SetItem and closes itself about
 * one second of real time after it wakes.
 */
using UnityEngine;

public class ProductResultDlg : DlgBase {

	public ItemSlotScript		m_itemSlotScript;

	float		m_fOpenTime;

	public ProductResultDlg() {}

	void	Awake() {
		InitDlgBase(eDLG_TYPE.PRODUCT_RESULT_DLG, DLG_POSITION.MIDDLE);

		m_fOpenTime = Time.realtimeSinceStartup;
	}

	public void	SetItem(Item item) {
		m_itemSlotScript.SetItem(item);
	}

	public void Update() {
		// realtimeSinceStartup ignores Time.timeScale, so the popup still closes while the game is
		// paused or slowed.
		if ( m_fOpenTime + 1f < Time.realtimeSinceStartup )
			Close();
	}
}
