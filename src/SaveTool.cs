using UnityEngine;

public static class SaveTool
{
	/// <summary>
	/// Reads a long saved as a string pref; false (value 0) when absent or not a number.
	/// </summary>
	public static bool PlayerPrefsGet(string key, out long value)
	{
		return long.TryParse(PlayerPrefs.GetString(key), out value);
	}
}
