/*
 * Keeps a table of lowercased sound codes to file names for each audio type, filled through
 * AddGameSound. Playback builds a resource path under Sound/BGM/ or Sound/SFX/ and hands it to
 * AudioManager. Codes passed to AddNotIncludeRandomBGM are skipped when a random sound is picked.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameSoundManager : CSingleton<GameSoundManager>
{
	Dictionary<eAUDIO_TYPE,
				Dictionary<string, string>> m_gameSound =
				new Dictionary<eAUDIO_TYPE, Dictionary<string, string>>();

	/// <summary>
	/// Holds lowercased BGM codes left out of random choice; only codes already registered as BGM
	/// are added.
	/// </summary>
	HashSet<string> m_notIncludeRandomBGM = new HashSet<string>();


	GameSoundManager()
	{
	}

	public bool Initialize()
	{
		Table_GAME_SOUND_DATA table_gameSound_BGM = new Table_GAME_SOUND_DATA(eAUDIO_TYPE.BGM, "Sound/sound_bgm_info");

		Table_GAME_SOUND_DATA table_gameSound_SFX = new Table_GAME_SOUND_DATA(eAUDIO_TYPE.SFX, "Sound/sound_sfx_info");

		return true;
	}

	public void AddGameSound(eAUDIO_TYPE type, string code, string path)
	{
		code = code.ToLower();

		if (!m_gameSound.ContainsKey(type))
		{
			m_gameSound[type] = new Dictionary<string, string>();
		}

		Dictionary<string, string> dic = m_gameSound[type];
		// Logs and ignores duplicate codes, so the first path registered for a code is kept.
		if (dic.ContainsKey(code))
		{
			MessageManager.LogError("Already Exists AddGameSound {0}, {1}",
									type.ToString(), code);
			return;
		}

		dic.Add(code, path);
	}

	public void StopBG()
	{
		AudioManager.Instance.StopBG();
	}

	public void PlayBG()
	{
		AudioManager.Instance.PlayBG();
	}

	public void PlaySound(eAUDIO_TYPE type, string code)
	{
		// Background music loops by default; other types play once.
		PlaySound(type, code, (type == eAUDIO_TYPE.BGM));
	}

	public void PlaySound(eAUDIO_TYPE type, string code, bool isLoop)
	{
		code = code.ToLower();

		if (!m_gameSound.ContainsKey(type))
		{
			MessageManager.LogError("Not Exists GameSound Type {0}",
									type.ToString());
			return;
		}

		Dictionary<string, string> dic = m_gameSound[type];
		if (!dic.ContainsKey(code))
		{
			MessageManager.LogError("Not Exists GameSound {0}, {1}",
									type.ToString(), code);
			return;
		}

		string path = string.Empty;
		// Any other type keeps an empty prefix, so the stored path is used as it is.
		switch(type)
		{
		case eAUDIO_TYPE.BGM:
			path = "Sound/BGM/";
			break;

		case eAUDIO_TYPE.SFX:
			path = "Sound/SFX/";
			break;
		}


		path += dic[code];
		AudioManager.Instance.SoundPlay(path, type, isLoop);
	}

	public void AddNotIncludeRandomBGM(string name)
	{
		// Reads the BGM entry directly, so this throws if no BGM has been registered yet.
		Dictionary<string, string> dic = m_gameSound[eAUDIO_TYPE.BGM];

		if( !dic.ContainsKey( name.ToLower() ) )
		{
			return;
		}

		m_notIncludeRandomBGM.Add(name.ToLower());
	}

	public void PlayRandomSound(eAUDIO_TYPE type, bool isLoop)
	{
		if( !m_gameSound.ContainsKey(type) )
		{
			return;
		}

		List<string> BGMList = new List<string>();
		Dictionary<string, string> dic = m_gameSound[type];


		// Random.Range with ints excludes its upper bound, so 5 codes with 1 excluded give a value
		// from 0 to 3.
		int randValue = Random.Range(0, dic.Keys.Count - m_notIncludeRandomBGM.Count );

		int index = 0;
		string code = string.Empty;
		// Skips excluded keys and counts the others until the count reaches randValue. With
		// randValue 2, the third included key is played.
		foreach(string key in dic.Keys)
		{
			if( m_notIncludeRandomBGM.Contains(key) )
			{
				continue;
			}
			code = key;

			if( index == randValue)
			{
				break;
			}
			index++;
		}

		PlaySound(type, code, isLoop);

	}
}
