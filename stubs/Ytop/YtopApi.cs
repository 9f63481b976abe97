// Stand-in for the YTOP10 partner coupon service (its client call and answer): the partner can't be
// reached from here, so every coupon is answered as refused, never as a success.
using System;

public static class YtopApi
{
	/// <summary>The partner's JSON answer for a coupon code.</summary>
	public static string getBonus(string coupon)
	{
		return "{\"result\":\"failed\",\"code\":\"NOT_REACHABLE\"}";
	}
}

[Serializable]
public class YTOP10
{
	public string result;
	public string code;
}
