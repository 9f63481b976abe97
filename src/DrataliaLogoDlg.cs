/*
 * Shows a logo for m_time seconds and then closes itself. For the PRISONER service type, Awake
 * also plays a full-screen movie and stops the logo's alpha swap. After a 2-second timer, Update
 * restores the swap and restarts the logo timer.
 */
using UnityEngine;

public class DrataliaLogoDlg : DlgBase {
    public GameObject m_logo;
    UI_SFX_ALPHA_SWAP m_UISFXSwap;
    public float m_time = 5f;                   // 로고가 나오는 시간

    bool m_isDrataLiaTime = true;
    FrameTimer m_DrataLiaTimer = new FrameTimer();

    FrameTimer m_LogoPebblePlayTimer = new FrameTimer();

    private void Awake()
    {
        m_bBackKeyClose = true;
        InitDlgBase(eDLG_TYPE.DRATALIALOGO_DLG, DLG_POSITION.MIDDLE);
        m_UISFXSwap = m_logo.gameObject.GetComponent<UI_SFX_ALPHA_SWAP>();
        m_DrataLiaTimer.SetDelayTime(m_time);
        // m_isDrataLiaTime false makes Update wait for the movie timer before the logo countdown
        // is allowed to close the dialog.
        if (CSingleton<PlatformManager>.Instance.GetServiceType() == eSERVICE_TYPE.PRISONER)
        {
            m_UISFXSwap.m_isForceStop = true;
            m_LogoPebblePlayTimer.SetDelayTime(2f);
            m_isDrataLiaTime = false;

            Handheld.PlayFullScreenMovie(
                  "LogoPebblePlay.avi"
                , new Color( 255f / 255f, 168f / 255f, 0f / 255f)
                , FullScreenMovieControlMode.Hidden
                );
        }
    }

    public void Update()
    {
        // Runs once: it sets m_isDrataLiaTime back to true, so this branch cannot run again.
        if (CSingleton<PlatformManager>.Instance.GetServiceType() == eSERVICE_TYPE.PRISONER &&
            m_isDrataLiaTime == false &&
            m_LogoPebblePlayTimer.IsEnd())
        {
            Handheld.StopActivityIndicator();

            m_UISFXSwap.m_isForceStop = false;
            m_DrataLiaTimer.SetDelayTime(m_time);
            m_isDrataLiaTime = true;
        }

        if (m_isDrataLiaTime &&
            m_DrataLiaTimer.IsEnd())
        {
            Close();
        }
    }

    public virtual void Close()
    {
        base.Close();
    }
}
