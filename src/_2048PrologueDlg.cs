/*
 * Prologue dialog: its button closes it and records the prologue event as finished, which stops
 * the opening screen from loading it again.
 */
using Spine.Unity;
using UnityEngine;

public class _2048PrologueDlg : DlgBase
{
    public void Awake()
    {
        m_bBackKeyClose = true;
        InitDlgBase(eDLG_TYPE._2048PROLOGUE_DLG, DLG_POSITION.MIDDLE);
    }

    public void OnButtonClick()
    {
        Close();
        CSingleton<_2048EventManager>.Instance.SetEndEvent(eEVENT_TYPE.PROLOGUE);
    }
}
