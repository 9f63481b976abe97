// Stand-in for the Play In-App Review plugin (Google.Play.Review): a review request is only recorded
// in ReviewManager.requests and printed; the flow completes at once without showing anything.
using System;
using System.Collections.Generic;

namespace Google.Play.Review
{
	public enum ReviewErrorCode { NoError }
	public class PlayReviewInfo { }
	public class VoidResult { }

	public class PlayAsyncOperation<TResult, TError>
	{
		readonly TResult m_result;
		public TError Error { get; private set; }
		internal PlayAsyncOperation(TResult result, TError error) { m_result = result; Error = error; }
		public TResult GetResult() { return m_result; }
		/// <summary>Already done: a handler added runs at once.</summary>
		public event Action<PlayAsyncOperation<TResult, TError>> Completed { add { value(this); } remove { } }
	}

	public class ReviewManager
	{
		/// <summary>"RequestReviewFlow" / "LaunchReviewFlow" per call, for a test to read.</summary>
		public static readonly List<string> requests = new List<string>();
		public PlayAsyncOperation<PlayReviewInfo, ReviewErrorCode> RequestReviewFlow()
		{
			UnityEngine.StandInLog.Record(requests, "Play Review", "RequestReviewFlow");
			return new PlayAsyncOperation<PlayReviewInfo, ReviewErrorCode>(new PlayReviewInfo(), ReviewErrorCode.NoError);
		}
		public PlayAsyncOperation<VoidResult, ReviewErrorCode> LaunchReviewFlow(PlayReviewInfo info)
		{
			UnityEngine.StandInLog.Record(requests, "Play Review", "LaunchReviewFlow");
			return new PlayAsyncOperation<VoidResult, ReviewErrorCode>(new VoidResult(), ReviewErrorCode.NoError);
		}
	}
}
