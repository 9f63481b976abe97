/*
 * Tutorial dialog that closes on the back key or its button and keeps its type in the grid
 * manager's open-dialog set while alive.
 */
using UnityEngine;

public class _2048TutorialDlg : DlgBase
{
	public UITexture			m_texture;

	public void Awake()
	{
		m_bBackKeyClose = true;
		InitDlgBase( eDLG_TYPE._2048TUTORIAL_DLG, DLG_POSITION.MIDDLE );

		CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Add( GetDlgType() );
	}

	public override void OnDestroy()
	{
		CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Remove( GetDlgType() );
		base.OnDestroy();
	}

	public void OnButtonClick()
	{
		Close();	
	}
}
