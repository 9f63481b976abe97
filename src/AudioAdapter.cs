/*
 * Keeps a mute flag and a volume for each audio type in static arrays, saves them to PlayerPrefs,
 * and plays clips through reusable AudioSource components. A lazily created singleton lives on a
 * named GameObject that is kept across scene loads, and it loads the saved settings on first
 * access. Playing a clip gets a source from CreateAudioSource and applies the stored volume and
 * mute for the clip's type. Background music always uses one shared source, while other types
 * reuse an idle source from a list or add a new one.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public abstract class Audio
{
}

public class AudioAdapter : MonoBehaviour
{
}

public class AudioManager : MonoBehaviour
{
    public const string GameObjectName = "AudioManager";
    private static AudioManager s_instance = null;
    private static AudioSource m_bgmAudioScript = null;
    private List<AudioSource> m_listAudioObj = new List<AudioSource>();

    private static float s_masterVolume = 1f;
    /// <summary>
    /// Indexed by casting eAUDIO_TYPE to int, and every entry starts at full volume.
    /// </summary>
    private static float[] s_volumeOfAudioTypes = { 1, 1, 1, 1, 1, 1, 1, 1 };
    private static float[] s_volumeScalings = { 1, 1, 1, 1, 1, 1, 1, 1 };
    /// <summary>
    /// Sized by eAUDIO_TYPE.MAX, so these start all false and hold one slot for each type below
    /// MAX.
    /// </summary>
    private static bool[] s_disableAudio = new bool[(int)eAUDIO_TYPE.MAX];
    private static bool[] s_muteAudio = new bool[(int)eAUDIO_TYPE.MAX];
    private static bool[] s_storedMuteAudio = new bool[(int)eAUDIO_TYPE.MAX];

    public static bool IsMuteAudioType(eAUDIO_TYPE type)
    {
        return s_muteAudio[(int)type];
    }
    public static void SetMuteAudioType(eAUDIO_TYPE type, bool mute)
    {
        // For BGM the flag is also pushed to the live music source so it changes at once, while
        // other types only pick it up on their next SoundPlay.
        s_muteAudio[(int)type] = mute;

        string key = GetPlayerPrefKey_Mute(type);
        PlayerPrefs.SetInt(key, mute == true ? 1 : 0);
        if (type == eAUDIO_TYPE.BGM
            && m_bgmAudioScript != null)
        {
            m_bgmAudioScript.mute = mute;
        }
    }
    public static float GetVolumeOfAudioType(eAUDIO_TYPE eAudioType)
    {
        return s_volumeOfAudioTypes[(int)eAudioType];
    }
    public static void SetVolumeOfAudioType(eAUDIO_TYPE eAudioType, float volume)
    {
        // The stored value is clamped to the range 0 to 1, so 1.4 is kept as 1 and -0.2 as 0.
        s_volumeOfAudioTypes[(int)eAudioType] = Mathf.Min(Mathf.Max(volume, 0f), 1f);

        string key = GetPlayerPrefKey_Volume(eAudioType);
        PlayerPrefs.SetFloat(key, volume);
        if (eAudioType == eAUDIO_TYPE.BGM
            && m_bgmAudioScript != null)
        {
            m_bgmAudioScript.volume = volume;
        }
    }

    protected static string GetPlayerPrefKey_Mute(eAUDIO_TYPE type)
    {
        // The key embeds the enum member's name, so BGM gives "Audio_Mute[BGM]", and a renamed
        // member no longer finds its saved value.
        return string.Format("Audio_Mute[{0}]", type.ToString());
    }
    protected static string GetPlayerPrefKey_Volume(eAUDIO_TYPE type)
    {
        return string.Format("Audio_Volume[{0}]", type.ToString());
    }

    public static AudioManager Instance
    {
        get
        {
            // On first access this finds or creates the object, keeps it across scene loads, makes
            // sure it has this component, and calls Init to load the saved settings.
            if(s_instance == null)
            {
                GameObject gameObj = GameObject.Find(GameObjectName);
                if(gameObj == null)
                {
                    gameObj = new GameObject(GameObjectName);
                    gameObj.transform.position = new Vector3(0f, 50000f, 0f);
                }
                DontDestroyOnLoad(gameObj);

                s_instance = gameObj.GetComponent<AudioManager>();
                if(s_instance == null)
                {
                    s_instance = gameObj.AddComponent<AudioManager>();
                }
                if(s_instance.Init() == false)
                {
                    MessageManager.LogError("Failed~! Cannot Initialize TsAudioManager~!");
                }
            }
            return s_instance;
        }
    }
    public bool Init()
    {
        LoadPlayerPrefs();
        return true;
    }

    public static void LoadPlayerPrefs()
    {
        // A type with no saved key keeps its in-memory default. Both values go through the
        // setters, so they are written back to PlayerPrefs and applied to the music source. MAX is
        // skipped because it marks the array size, not a slot.
        eAUDIO_TYPE[] audioTypes = (Enum.GetValues(typeof(eAUDIO_TYPE)) as eAUDIO_TYPE[]);
        foreach (eAUDIO_TYPE type in audioTypes)
        {
            if (type >= eAUDIO_TYPE.MAX)
                continue;

            bool mute = IsMuteAudioType(type);

            string key = GetPlayerPrefKey_Mute(type);
            if (PlayerPrefs.HasKey(key) == true)
            {
                mute = PlayerPrefs.GetInt(key) == 1 ? true : false;
            }
            SetMuteAudioType(type, mute);

            float volume = GetVolumeOfAudioType(type);
            key = GetPlayerPrefKey_Volume(type);
            if (PlayerPrefs.HasKey(key) == true)
            {
                volume = PlayerPrefs.GetFloat(key);
            }
            SetVolumeOfAudioType(type, volume);
        }
    }

    public AudioSource CreateAudioSource(eAUDIO_TYPE type)
    {
        // The music source is reused after its loop flag is cleared and it is stopped. Other types
        // reuse the first source that is not playing, and a new one is made only when none is
        // idle.
        if (type == eAUDIO_TYPE.BGM)
        {
            if (m_bgmAudioScript != null)
            {
                m_bgmAudioScript.loop = false;
                m_bgmAudioScript.Stop();

                return m_bgmAudioScript;
            }
        }
        else
        {
            for (int i = 0; i < m_listAudioObj.Count; ++i)
            {
                if (m_listAudioObj[i].isPlaying == false)
                {
                    return m_listAudioObj[i];
                }
            }
        }

        // Depends on the "Object/SoundObj" prefab carrying an AudioSource component.
        GameObject gameObj = ObjectManager.CreateGameObject("Object/SoundObj", ePARENT_OBJ_TYPE.AUDIO);
        AudioSource audioSource = gameObj.GetComponent<AudioSource>();
        if(type == eAUDIO_TYPE.BGM)
        {
            m_bgmAudioScript = audioSource;
        }
        else
        {
            m_listAudioObj.Add(audioSource);
        }

        return audioSource;
    }


    public void SoundPlay(string audioPath, eAUDIO_TYPE type, bool isLoop)
    {
        SoundPlay(ResourceLoad.LoadAudio(audioPath), type, isLoop);
    }
    public void SoundPlay(AudioClip audioClip, eAUDIO_TYPE type, bool isLoop)
    {
        // A clip that failed to load arrives here as null and is ignored.
        if (audioClip == null)
            return;

        AudioSource audioSource = CreateAudioSource(type);
        if (audioSource == null)
            return;

        audioSource.clip = audioClip;
        // Volume and mute are read when playback starts, so later changes do not reach non-BGM
        // sources that are already playing.
        audioSource.volume = GetVolumeOfAudioType(type);
        audioSource.mute = IsMuteAudioType(type);
        audioSource.playOnAwake = false;
        audioSource.loop = isLoop;
        audioSource.Play();
    }

    /// <summary>
    /// Does nothing until some music has been played, because the music source is only created
    /// then.
    /// </summary>
    public void StopBG()
    {
        if(m_bgmAudioScript != null)
        {
            m_bgmAudioScript.Stop();
        }
    }
    public void PlayBG()
    {
        if (m_bgmAudioScript != null)
        {
            m_bgmAudioScript.Play();
        }
    }
}
