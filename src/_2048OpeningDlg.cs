/*
 * Opening logo screen, run as a small state machine in Update. The logo animation plays once; when
 * it ends, the hidden start button appears with a looping idle animation. OnClickOK is accepted
 * only after the logo ends and only once, and it plays a press animation. When that ends, Update
 * closes this dialog, opens the loading dialog, and also opens the prologue dialog if the prologue
 * event is not finished.
 */
using Spine.Unity;
using UnityEngine;

public class _2048OpeningDlg : DlgBase
{
    public SkeletonAnimation m_spineWorldImg;
    public SkeletonAnimation m_spineButton;
    public UIButton m_btOk;

    private UIPanel     m_panel;
    private bool        m_bClickedOK = false;
    private SpineAni    m_apineWorldImg = new SpineAni();
    private SpineAni    m_apineButtonOK = new SpineAni();

    void Awake()
    {
        InitDlgBase(eDLG_TYPE._2048OPENING_DLG, DLG_POSITION.MIDDLE);
        m_panel = this.gameObject.GetComponent<UIPanel>();

        m_apineWorldImg.SetSkeletonImg("Images/UI/logoanimation/logo_ani_SkeletonData", m_spineWorldImg, this.gameObject);
        m_apineWorldImg.SetAnimation("animation", false, 1.0f);

        m_apineButtonOK.SetSkeletonImg("Images/UI/start_btn/start_btn_SkeletonData", m_spineButton, m_btOk.gameObject, true);
        // Kept hidden until the logo ends; Update treats an inactive button as the sign that the
        // idle loop has not started.
        m_spineButton.gameObject.SetActive(false);

        CSingleton<GameSoundManager>.Instance.PlaySound(eAUDIO_TYPE.SFX, "GAMELOGO_START");
    }

    public void Update()
    {
        if (m_apineWorldImg.IsAnimationEnd() == false)
        {
            return;
        }

        if (m_spineButton.gameObject.activeInHierarchy == false)
        {
            m_spineButton.gameObject.SetActive(true);
            m_apineButtonOK.SetAnimation("idle", true, 1.0f);
            // Returns so that the click check waits at least one more frame after the button
            // appears.
            return;
        }
        else if (m_bClickedOK == true && m_apineButtonOK.IsAnimationEnd() == true)
        {
            Close();
            CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048LOADING_DLG);

            if (CSingleton<_2048EventManager>.Instance.IsEndEvent(eEVENT_TYPE.PROLOGUE) == false)
                CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048PROLOGUE_DLG);
        }

        // Reached on every frame after the button is showing, keeping both Spine renderers two
        // above the panel's starting render queue.
        m_apineWorldImg.SetRenderQue(m_panel.startingRenderQueue + 2);
        m_apineButtonOK.SetRenderQue(m_panel.startingRenderQueue + 2);
    }

    public void OnClickOK()
    {
        // Rejects clicks before the logo finishes and any repeat click, so the press animation and
        // sound play only once.
        if (m_apineWorldImg.IsAnimationEnd() == false || m_bClickedOK == true)
        {
            return;
        }
        m_bClickedOK = true;
        m_apineButtonOK.SetAnimation("press", false, 1.0f);
        CSingleton<GameSoundManager>.Instance.PlaySound(eAUDIO_TYPE.SFX, "START_BTN");
    }
}
