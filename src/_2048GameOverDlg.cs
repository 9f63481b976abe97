/*
 * Confirms a game over. OK opens the mission clear effect dialog in its failure mode, passes on
 * the restart flag and closes. Cancel or the back key just closes.
 */
using UnityEngine;

public class _2048GameOverDlg : DlgBase
{
	public bool m_isRestart = false;

	// Use this for initialization
	void Awake()
	{
		m_bBackKeyClose = true;
		InitDlgBase(eDLG_TYPE._2048GAMEOVER_DLG, DLG_POSITION.MIDDLE);
	}

	public void SetRestart(bool enable)
	{
		m_isRestart = enable;
	}

	public void OnClickOK()
	{
		_2048MissionClearEffectDlg dlg = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048MISSION_CLEAR_EFFECT_DLG) as _2048MissionClearEffectDlg;
		if ( dlg != null )
		{
			dlg.SetInfo(false);
			dlg.SetRestart(m_isRestart);
		}

		Close();
	}

	public void OnClickCancel()
	{
		Close();
	}
}
