/*
 * Shows a spaceship before and after a star upgrade, using the stored star count minus one and
 * then the count itself. On destroy it drops its open-dialog entry and opens the spaceship-get
 * dialog with the same data.
 */
using UnityEngine;

public class _2048ComposeDlg : DlgBase
{
	public SpaceshipFrame m_before;
	public SpaceshipFrame m_after;
	_2048SPACESHIP_INFO m_data;

	public void Awake()
	{
		InitDlgBase( eDLG_TYPE._2048COMPOSE_DLG, DLG_POSITION.MIDDLE );

		CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Add( GetDlgType() );
	}

	public void SetInfo( _2048SPACESHIP_INFO data )
	{
		m_data = data;
		int gotStar = CSingleton<_2048TitleManager>.Instance.m_listGotSpaceShip.Get( data.Index );

		m_before.Set( data );
		m_before.SetFrameStar( gotStar - 1 );

		m_after.Set( data );
		m_after.SetFrameStar( gotStar );
	}

	public override void OnDestroy()
	{
		CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Remove( GetDlgType() );

		base.OnDestroy();

		_2048SpaceShipGetDlg dlg = CSingleton<DlgManager>.Instance.LoadDlg( eDLG_TYPE._2048SPACESHIP_GET_DLG ) as _2048SpaceShipGetDlg;
		if ( null != dlg )
		{
			dlg.SetInfo( m_data );
		}
	}
}
