/*
 * Plays a one-shot clear or failure Spine animation after a mission, then hands off to the
 * game-end dialog. SetInfo chooses the skin and sound and starts the animation, and SetRestart
 * stores a flag. Update polls the animation every frame and, once it ends, closes this dialog and
 * passes both flags to the game-end dialog.
 */
using Spine;
using Spine.Unity;
using UnityEngine;

public class _2048MissionClearEffectDlg : DlgBase {
    public Spine.Unity.SkeletonAnimation m_animation;

    bool m_isClear = false;
    public bool m_isRestart = false;
    private SpineAni m_spineAni = new SpineAni();

    void Awake()
    {
        InitDlgBase(eDLG_TYPE._2048MISSION_CLEAR_EFFECT_DLG, DLG_POSITION.MIDDLE);

        m_spineAni.SetSkeletonImg(m_animation, this.gameObject);

        CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Add(GetDlgType());
    }

    public override void OnDestroy()
    {
        CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Remove(GetDlgType());
        base.OnDestroy();
    }

    public void SetRestart(bool enable) {
        m_isRestart = enable;
    }

    public void Update()
    {
        // m_isClear starts false, so a clear result has to arrive through SetInfo before the
        // animation ends.
        if (m_spineAni.IsAnimationEnd() == true)
        {
            Close();
            _2048GameEndDlg m_pGameEndDlg = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE._2048GAME_END_DLG) as _2048GameEndDlg;
            if (m_pGameEndDlg != null)
            {
                m_pGameEndDlg.SetClear(this.m_isClear);
                m_pGameEndDlg.SetRestart(this.m_isRestart);
            }
        }
    }

    public void SetInfo(bool isClear) 
    {
        m_isClear = isClear;

        if (m_isClear)
        {
            m_spineAni.SetSkin("clear");
            CSingleton<GameSoundManager>.Instance.PlaySound(eAUDIO_TYPE.SFX, "MISSION_CLEAR");
        }
        else
        {
            m_spineAni.SetSkin("failure");
            CSingleton<GameSoundManager>.Instance.PlaySound(eAUDIO_TYPE.SFX, "MISSION_FAIL");
        }

        // Played once without looping, which is what lets IsAnimationEnd turn true for Update.
        m_spineAni.SetAnimation("animation", false, 1.0f);
    }
}
