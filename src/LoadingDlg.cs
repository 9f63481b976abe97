/*
 * Shows a loading screen that stops the background music in Awake and closes itself once m_timer,
 * built with 1.0f, reports its end.
 */
using UnityEngine;

public class LoadingDlg : DlgBase
{
    FrameTimer m_timer = new FrameTimer(1.0f);

    //--------------------------------------------------------------------------------------
    //--------------------------------------------------------------------------------------
    void Awake()
    {
        InitDlgBase(eDLG_TYPE.LOADING_DLG, DLG_POSITION.MIDDLE);

        CSingleton<GameSoundManager>.Instance.StopBG();
    }

    public void Update()
    {
        if(!m_timer.IsEnd_SetNext())
            return;

        Close();
    }
}
