/*
 * Stores flags as bits in PlayerPrefs ints, 32 per key, named STR_SAVE followed by bitIndex / 32.
 */
using UnityEngine;

public class	PlayerPrefsBitSave {
	public string STR_SAVE = string.Empty;

	public PlayerPrefsBitSave( string Save ) {
		STR_SAVE = Save;
	}
	
	public void	Save( int bitIndex ) {
		if( STR_SAVE == string.Empty ) {
			MessageManager.LogError( "Error BitSavePref STR_SAVE is not", new object[]{STR_SAVE});
			return;
		}

		int cutCount = (int)( bitIndex / 32 );

		int	saveInt = PlayerPrefs.GetInt( STR_SAVE + cutCount );
		// C# uses only the low five bits of an int shift count, so bitIndex 40 lands on key suffix
		// 1 at bit 8.
		saveInt |= 1<<(bitIndex);
		PlayerPrefs.SetInt( STR_SAVE + cutCount, saveInt );
	}
	public bool IsSave( int bitIndex ) {
		int cutCount = (int)( bitIndex / 32 );

		int	saveInt = PlayerPrefs.GetInt( STR_SAVE + cutCount );

		return ( saveInt & 1<<(bitIndex) ) != 0;
	}

	public void Reset() {
		PlayerPrefs.GetInt( STR_SAVE + 0 );
	}
}
