/*
 * Dialog for an obtained spaceship. SetInfo draws the ship's frame with zero stars. The first
 * LateUpdate after creation plays a congratulation sound once, guarded by m_isFirstUpdate. The
 * dialog stays in the grid manager's open-dialog set for its lifetime.
 */
using UnityEngine;

public class _2048SpaceShipGetDlg : DlgBase {
	
	// 우주선 외관
	public SpaceshipFrame m_spaceshipFrame;


	_2048SPACESHIP_INFO m_info;

	// FRIST UpdateEvent
	bool m_isFirstUpdate = true;

	public void Awake() {
		InitDlgBase( eDLG_TYPE._2048SPACESHIP_GET_DLG , DLG_POSITION.MIDDLE );

		CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Add( GetDlgType() );
	}

	public override void OnDestroy() {
		CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Remove( GetDlgType() );
		base.OnDestroy ();
	}

	// 우주선 정보 셋팅
	public void SetInfo(_2048SPACESHIP_INFO info) {
		m_info = info;

		m_spaceshipFrame.Set( m_info );
		m_spaceshipFrame.SetFrameStar( 0 );
	}

	public void LateUpdate() {
		if(m_isFirstUpdate) {
			m_isFirstUpdate = false;
			CSingleton<GameSoundManager>.Instance.PlaySound(eAUDIO_TYPE.SFX, "CONGRATULATION");
		}

	}
}
