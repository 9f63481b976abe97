/*
 * Settings dialog for sound volumes and language. While open, it keeps its type in
 * _2048GridManager's m_setOpenDlg, and removes it on Close or before the restart. The slider
 * callbacks write volumes immediately. A language change asks for a YES_NO confirmation; on yes it
 * sets the language, reloads texts and fonts, stops the background sound and reloads GameScene.
 */
using UnityEngine;

public class SettingDlg : DlgBase {

    public UISlider m_sdBGM;
    public UISlider m_sdSFX;
    
    public UIPopupList m_plLanguage = new UIPopupList();
    
    string m_lastSelectLanguage = string.Empty;


    void Awake()
    {
        m_bBackKeyClose = true;
        InitDlgBase(eDLG_TYPE.SETTING_DLG, DLG_POSITION.MIDDLE);
        CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Add(GetDlgType());

        m_sdBGM.value = AudioManager.GetVolumeOfAudioType(eAUDIO_TYPE.BGM);
        m_sdSFX.value = AudioManager.GetVolumeOfAudioType(eAUDIO_TYPE.SFX);

        // Items are trimmed before they are matched to the current language's enum name. If none
        // matches, the popup and m_lastSelectLanguage keep their values.
        for (int i = 0; i < m_plLanguage.items.Count; ++i)
        {
            if (m_plLanguage.items[i].Trim() == CSingleton<LanguageManager>.Instance.GetLanguage().ToString())
            {
                m_plLanguage.value = m_plLanguage.items[i];
                m_lastSelectLanguage = m_plLanguage.items[i];
                break;
            }
        }
    }

    public override void Close()
    {
        CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Remove(GetDlgType());

        base.Close();
    }

    public void OnChangeBGMVolume()
    {
        AudioManager.SetVolumeOfAudioType( eAUDIO_TYPE.BGM, m_sdBGM.value);
    }

    public void OnChangeSFXVolume()
    {
        AudioManager.SetVolumeOfAudioType(eAUDIO_TYPE.SFX, m_sdSFX.value);
    }

    public void OnChangeLanguage()
    {
        // Choosing the language already in use does nothing, so no prompt appears.
        if (m_plLanguage.value == CSingleton<LanguageManager>.Instance.GetLanguage().ToString())
        {
            return;
        }


        MessageBoxDlg dlg = CSingleton<DlgManager>.Instance.LoadDlg(eDLG_TYPE.MESSAGEBOX_DLG) as MessageBoxDlg;
        if (dlg == null)
        {
            return;
        }
        // Only the yes answer has a handler; on no, the language stays unchanged.
        dlg.SetMode(eMESSAGE_BOX_TYPE.YES_NO, OnEventChangeLengauge_RestartGame, null, null, null, null, null);
        dlg.SetTitle(CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, (int)eCODE_TEXT_INTERFACE.LANGUAGE_RESTART_TITLE));
        dlg.SetNotify(CSingleton<TextManager>.Instance.GetText(eTEXT.INTERFASE, (int)eCODE_TEXT_INTERFACE.LANGUAGE_RESTART_TEXT));
    }

    public void OnEventChangeLengauge_RestartGame(object data)
    {
        if (CSingleton<LanguageManager>.Instance.SetLanguage(m_plLanguage.value) == false)
        {
            return;
        }

        // The popup is restored to the value from when the dialog opened, just before the scene
        // reloads.
        m_plLanguage.value = m_lastSelectLanguage;

        CSingleton<_2048GridManager>.Instance.m_setOpenDlg.Remove(GetDlgType());
        CSingleton<TextManager>.Instance.ReLoad();
        CSingleton<DlgManager>.Instance.SetFont();
        CSingleton<GameSoundManager>.Instance.StopBG();
        UnityEngine.SceneManagement.SceneManager.LoadScene("GameScene");
    }
}
