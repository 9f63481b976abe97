/*
 * Picks and remembers the game's language as an eLANGUAGE_TYPE value. Initialize first tries the
 * name stored in PlayerPrefs under "LANGUAGE", then the device's system language, and finally
 * English. Each successful choice goes through SetLanguage(eLANGUAGE_TYPE), which updates the
 * cached value and writes its enum name back to PlayerPrefs. Call Initialize before GetLanguage,
 * because until then the cached value is the MAX sentinel.
 */
using System;

public class LanguageManager : CSingleton<LanguageManager> {

	const string	SAVE_STR_LANGUAGE = "LANGUAGE";

	/// <summary>
	/// MAX doubles as "not chosen yet"; Initialize tests for it to decide whether the
	/// system-language fallback is needed.
	/// </summary>
	eLANGUAGE_TYPE	m_langType = eLANGUAGE_TYPE.MAX;

	LanguageManager() {
	}

	public bool	Initialize() {
		{
			// PlayerPrefs.GetString returns an empty string when the key was never written, so a
			// first run skips the name match.
			string	sTypeStr = UnityEngine.PlayerPrefs.GetString( SAVE_STR_LANGUAGE );
			if( sTypeStr != string.Empty ) {
			// Compares against each enum name in turn; a stored "KOREA" selects KOREA, while an
			// unknown name leaves m_langType at MAX.
			for( int i = 0 ; i < (int)eLANGUAGE_TYPE.MAX ; i++ ) {
				if( sTypeStr == ( (eLANGUAGE_TYPE)i ).ToString() ) {
					SetLanguage( (eLANGUAGE_TYPE)i);
				}
			}
			}
		}

		if( m_langType == eLANGUAGE_TYPE.MAX ) {
			if( UnityEngine.Application.systemLanguage == UnityEngine.SystemLanguage.English ) {
				SetLanguage( eLANGUAGE_TYPE.ENGLISH );
			}
			else if( UnityEngine.Application.systemLanguage == UnityEngine.SystemLanguage.Japanese ) {
				SetLanguage( eLANGUAGE_TYPE.JAPAN );
			}
			else if( UnityEngine.Application.systemLanguage == UnityEngine.SystemLanguage.Korean ) {
				SetLanguage( eLANGUAGE_TYPE.KOREA );
			}
			else if( UnityEngine.Application.systemLanguage == UnityEngine.SystemLanguage.German ) {
				SetLanguage( eLANGUAGE_TYPE.GERMAN );
			}
			else if( UnityEngine.Application.systemLanguage == UnityEngine.SystemLanguage.Russian ) {
				SetLanguage( eLANGUAGE_TYPE.RUSSIAN );
			}
			else if( UnityEngine.Application.systemLanguage == UnityEngine.SystemLanguage.Vietnamese ) {
				SetLanguage( eLANGUAGE_TYPE.VIETNAMESE );
			}
			else if( UnityEngine.Application.systemLanguage == UnityEngine.SystemLanguage.Spanish ) {
				SetLanguage( eLANGUAGE_TYPE.SPANISH );
			}
			else if( UnityEngine.Application.systemLanguage == UnityEngine.SystemLanguage.Indonesian ) {
				SetLanguage( eLANGUAGE_TYPE.INDONESIAN );
			}
			else if( UnityEngine.Application.systemLanguage == UnityEngine.SystemLanguage.Chinese ) {
				SetLanguage( eLANGUAGE_TYPE.CHINESS );
			}
			else if( UnityEngine.Application.systemLanguage == UnityEngine.SystemLanguage.Thai ) {
				SetLanguage( eLANGUAGE_TYPE.THAI );
			}
			else if( UnityEngine.Application.systemLanguage == UnityEngine.SystemLanguage.Portuguese ) {
				SetLanguage( eLANGUAGE_TYPE.PORTUGUESE );
			}
			else if( UnityEngine.Application.systemLanguage == UnityEngine.SystemLanguage.French ) {
				SetLanguage( eLANGUAGE_TYPE.FRENCH );
			}
			else {
				SetLanguage( eLANGUAGE_TYPE.ENGLISH );
			}
		}
		return true;
	}
	public eLANGUAGE_TYPE GetLanguage() {
		return m_langType;
	}
	public void SetLanguage( eLANGUAGE_TYPE type ) {
		// Rejects the sentinel so it is never cached or saved.
		if( type == eLANGUAGE_TYPE.MAX ) {
			return;
		}
		m_langType = type;
		UnityEngine.PlayerPrefs.SetString( SAVE_STR_LANGUAGE, type.ToString() );
	}
	public bool	SetLanguage( string language ) {
		// Trimming and upper-casing let input like " english " match the enum name ENGLISH; a null
		// argument throws here.
		language = language.Trim();
		language = language.ToUpper();

		eLANGUAGE_TYPE type = eLANGUAGE_TYPE.MAX;
		for( int i = 0 ; i < (int)eLANGUAGE_TYPE.MAX ; i++ ) {
			if( language == ( (eLANGUAGE_TYPE)i ).ToString() ) {
				type = (eLANGUAGE_TYPE)i;
			}
		}
		// No enum name matched, so nothing is changed or saved.
		if( type == eLANGUAGE_TYPE.MAX ) {
			return false;
		}
		SetLanguage( type );
		return true;
	}
}
