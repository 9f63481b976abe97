/*
 * Asks whether to quit: the end button calls Application.Quit, cancel closes the dialog, and Awake
 * and OnDestroy add and remove its type in the open-dialog set.
 */
using UnityEngine;
using System.Collections;       // 추가.

public class GameAppEndDlg : DlgBase
{
    public void Awake()
    {
        m_bBackKeyClose = true;
        InitDlgBase(eDLG_TYPE.GAME_END_DLG, DLG_POSITION.MIDDLE);
        CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Add(GetDlgType());
    }

    public override void OnDestroy()
    {
        CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Remove(GetDlgType());
        base.OnDestroy();
    }

    public void OnClickGameEnd()
    {
        Application.Quit();
    }

    public void OnClickCancel()
    {
        Close();
    }
}
