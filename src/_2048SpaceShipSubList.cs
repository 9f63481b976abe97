/*
 * One spaceship row in the collection grid. SetData draws the frame, records whether the ship is
 * owned and marks it if it is equipped. A click finds the open spaceship dialog, which clears the
 * previous row's cursor, and then this row shows its own cursor. OnDesableClick hides the cursor
 * again.
 */
using UnityEngine;

public class _2048SpaceShipSubList : DlgBase {

	public SpaceshipFrame m_spaceShipFrame;

	[HideInInspector]
	public _2048SPACESHIP_INFO m_data;

	[HideInInspector]
	public bool m_isGot = false;
	
	public void SetData(_2048SPACESHIP_INFO data) {
		m_data = data;



		// 셋팅
		m_spaceShipFrame.Set(data);



		// 현재 우주선을 보유하고 있는지
		m_isGot = CSingleton<_2048TitleManager>.Instance.m_listGotSpaceShip.Get( data.Index ) > 0;

		// 현재 장착되고 있는 우주선
		SetUseIcon();
	}

	// 현재 장착되고 있는 우주선 체크 아이콘 재 설정
	public void SetUseIcon() {

		// Compares against the user's current ship, so calling this on every row after equipping
		// leaves the check only on rows matching the new index.
		m_spaceShipFrame.SetEnableCheckIcon( CSingleton<_2048User>.Instance.m_curSpaceShip.Get() == m_data.Index);
	}

	public void OnDesableClick() {
		m_spaceShipFrame.SetEnableCursor( false );
	}

	public void OnClick() {
		_2048SpaceShipDlg dlg = CSingleton<DlgManager>.Instance.GetDlg( eDLG_TYPE._2048SPACESHIP_DLG ) as _2048SpaceShipDlg;

		if(dlg == null)
			return;

		dlg.SetSelectedDlg( this );

		m_spaceShipFrame.SetEnableCursor( true );
	}
}
