using System.Globalization;

public static class StringTool
{
	/// <summary>
	/// 1234567 -> "1,234,567".
	/// </summary>
	public static string GetCommaNum(long num)
	{
		return num.ToString("#,0", CultureInfo.InvariantCulture);
	}

	/// <summary>
	/// Seconds as "mm:ss", or "hh:mm:ss" from one hour on: 62 -> "01:02", 3723 -> "01:02:03".
	/// </summary>
	public static string GetTime(int seconds)
	{
		int hour = seconds / 3600;
		int min = seconds / 60 % 60;
		int sec = seconds % 60;
		if (hour > 0)
			return string.Format("{0:00}:{1:00}:{2:00}", hour, min, sec);
		return string.Format("{0:00}:{1:00}", min, sec);
	}
}
