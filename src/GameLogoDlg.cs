/*
 * Logo dialog tracked in the grid manager's open-dialog set. Closing it opens the loading dialog.
 */
using UnityEngine;

public class GameLogoDlg : DlgBase {
    bool m_isFirstUpdate = true;
    #region 초기화
    public void Awake()
    {
        InitDlgBase(eDLG_TYPE.GAME_LOGO_DLG, DLG_POSITION.MIDDLE);
        CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Add(GetDlgType());
    }
    #endregion

    #region 업데이트
    public override void Close()
    {
        CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048LOADING_DLG);
        base.Close();
    }

    public override void OnDestroy()
    {
        CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Remove(GetDlgType());
        base.OnDestroy();
    }

    /// <summary>
    /// Plays LOGO_SOUND once, on the first LateUpdate rather than in Awake.
    /// </summary>
    public void LateUpdate()
    {
        if (m_isFirstUpdate == false)
            return;

        m_isFirstUpdate = false;
        CSingleton<GameSoundManager>.Instance.PlaySound(eAUDIO_TYPE.SFX, "LOGO_SOUND");
    }
    #endregion
}
