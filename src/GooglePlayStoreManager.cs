using System;
using UnityEngine;
using GooglePlayGames;
using Google.Play.Review;

/// <summary>
/// Google Play Games leaderboards and achievements, and the Play in-app review. Sign-in is tried
/// once when the instance is made; reports go to Play Games whatever its answer.
/// </summary>
public class GooglePlayStoreManager : CSingleton<GooglePlayStoreManager>
{
	ReviewManager m_reviewManager = new ReviewManager();

	GooglePlayStoreManager()
	{
		PlayGamesPlatform.Activate();
		PlayGamesPlatform.Instance.Authenticate(OnLogin);
	}

	void OnLogin(bool success)
	{
		if (!success)
			Debug.Log("GooglePlayGames Login Failed");
	}

	public void SendBoardScore(string boardID, long score)
	{
		PlayGamesPlatform.Instance.ReportScore(score, boardID, null);
	}

	// onSuccess gets the id back once Play Games has taken the progress.
	public void SendBoardProgress(string achievementID, Action<string> onSuccess, double progress)
	{
		PlayGamesPlatform.Instance.ReportProgress(achievementID, progress, (success) =>
		{
			if (success && onSuccess != null)
				onSuccess(achievementID);
		});
	}

	public void ShowLeaderBoard()
	{
		PlayGamesPlatform.Instance.ShowLeaderboardUI();
	}

	public void ShowAchievement()
	{
		PlayGamesPlatform.Instance.ShowAchievementsUI();
	}

	// 구글 인앱리뷰
	public void RequestReview()
	{
		m_reviewManager.RequestReviewFlow().Completed += (request) =>
		{
			if (request.Error != ReviewErrorCode.NoError)
				return;

			m_reviewManager.LaunchReviewFlow(request.GetResult());
		};
	}
}
