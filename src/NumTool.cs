using UnityEngine;

/// <summary>
/// Rates are in 1/10000, as everywhere in the game: 10000 is 100 percent.
/// </summary>
public static class NumTool
{
	/// <summary>
	/// value raised by rate/10000: (1000, 500) -> 1050.
	/// </summary>
	public static long IncreaseRate(long value, int rate)
	{
		return value + value * rate / 10000;
	}

	/// <summary>
	/// True with the chance rate out of max.
	/// </summary>
	public static bool IsRandomSuccess(int rate, int max = 10000)
	{
		return Random.Range(0, max) < rate;
	}
}
