// Stand-in for Unity Ads (UnityEngine.Advertisements): a video is always ready, and a shown one is
// reported at once as watched to the end (ShowResult.Finished). Shown placements are recorded
// and printed (StandInLog).
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		/// <summary>The placement ids shown, for a test to read.</summary>
		public static readonly List<string> shown = new List<string>();
		public static bool IsReady(string placementId) { return true; }
		public static void Show(string placementId, ShowOptions options)
		{
			shown.Add(placementId);
			StandInLog.output("Unity Ads: video '" + placementId + "' watched to the end");
			if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
		}
	}
}
