using UnityEngine;
using UnityEngine.Advertisements;

// Interstitial kinds of AdMobManager.SHOW_INTERSTITIAL_ADS(int).
public enum AD_INTERSTITIAL_TYPE
{
	FULL_BANNER = 0,
	RESUME_QUIT,
}

/// <summary>
/// Rewarded video over Unity Ads. The requester sets m_onEvent_EndShow, then calls Show; the result
/// comes back through it. With the reward-ads pass bought, no video is shown and it counts as
/// finished.
/// </summary>
public class AdsManager : CSingleton<AdsManager>
{
	public delegate void OnEndShow(eADS_RESULT result);

	const string REWARDED_VIDEO_PLACEMENT = "rewardedVideo";

	public OnEndShow m_onEvent_EndShow = null;

	// 광고 패스 구매: 광고 없이 시청 완료 처리.
	public bool m_bIsPass_byFinish = false;

	AdsManager()
	{
	}

	public bool IsReady()
	{
		if (m_bIsPass_byFinish)
			return true;

		return Advertisement.IsReady(REWARDED_VIDEO_PLACEMENT);
	}

	public void Show()
	{
		if (m_bIsPass_byFinish)
		{
			OnShowResult(ShowResult.Finished);
			return;
		}

		ShowOptions options = new ShowOptions();
		options.resultCallback = OnShowResult;
		Advertisement.Show(REWARDED_VIDEO_PLACEMENT, options);
	}

	void OnShowResult(ShowResult result)
	{
		if (m_onEvent_EndShow == null)
			return;

		switch (result)
		{
			case ShowResult.Finished:
				CSingleton<_2048ChallengeManager>.Instance.CheckOneChallenge(eCHALLENGE_TYPE.SHOW_VIDEO, 1);
				CSingleton<_2048ChallengeManager>.Instance.CheckRepeatChallenge(eCHALLENGE_TYPE.SHOW_VIDEO, 1);
				m_onEvent_EndShow(eADS_RESULT.FINISHED);
				break;
			case ShowResult.Skipped:
				m_onEvent_EndShow(eADS_RESULT.SKIP);
				break;
			default:
				m_onEvent_EndShow(eADS_RESULT.ERROR);
				break;
		}
	}
}
