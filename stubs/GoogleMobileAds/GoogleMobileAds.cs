// Stand-in for the Google Mobile Ads (AdMob) Unity plugin, GoogleMobileAds.Api: banners and
// interstitials load at once (OnAdLoaded), and a shown interstitial closes at once (OnAdClosed).
// What is shown or hidden is printed (StandInLog).
// AdPosition and the client interfaces are in src/GoogleMobileAds.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdFailedToLoadEventArgs : EventArgs { }

	public class CustomNativeEventArgs : EventArgs { }

	public class BannerView
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdClosed;
		readonly string m_adUnitId;
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { m_adUnitId = adUnitId; }
		public void LoadAd(AdRequest request) { Show(); if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty); }
		public void Show() { UnityEngine.StandInLog.output("AdMob: banner '" + m_adUnitId + "' shown"); }
		public void Hide() { UnityEngine.StandInLog.output("AdMob: banner '" + m_adUnitId + "' hidden"); }
		public void Destroy() { }
	}

	public class InterstitialAd
	{
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdClosed;
		/// <summary>Unit ids of the interstitials shown, for a test to read.</summary>
		public static readonly System.Collections.Generic.List<string> shown = new System.Collections.Generic.List<string>();
		readonly string m_adUnitId;
		bool m_loaded;
		public InterstitialAd(string adUnitId) { m_adUnitId = adUnitId; }
		public void LoadAd(AdRequest request)
		{
			m_loaded = true;
			if (OnAdLoaded != null) OnAdLoaded(this, EventArgs.Empty);
		}
		public bool IsLoaded() { return m_loaded; }
		public void Show()
		{
			if (!m_loaded) return;
			m_loaded = false;
			shown.Add(m_adUnitId);
			UnityEngine.StandInLog.output("AdMob: interstitial '" + m_adUnitId + "' shown");
			if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
		}
		public void Destroy() { m_loaded = false; }
	}
}
