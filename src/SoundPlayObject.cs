/*
 * Plays the configured sound once, on the first LateUpdate after the component starts updating,
 * then stays idle.
 */
using UnityEngine;

public class SoundPlayObject : MonoBehaviour
{
    public eAUDIO_TYPE m_eAudioType;
    public string m_strKey = string.Empty;

    bool m_isFirstUpdate = true;

    public void LateUpdate()
    {
        if (!m_isFirstUpdate) { return; }
        m_isFirstUpdate = false;

        CSingleton<GameSoundManager>.Instance.PlaySound(m_eAudioType, m_strKey);
    }
}
