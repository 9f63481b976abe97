/*
 * Shows Google Mobile Ads: a bottom banner and two interstitials, one called full banner and one
 * called resume/quit. Awake copies the ad unit IDs from PlatformManager. Start does nothing unless
 * PlatformManager.IsUseInternet() is true; otherwise it resets both cooldowns and then creates and
 * requests every enabled ad. A failed or closed ad is requested again at once. Showing an
 * interstitial starts a cooldown that blocks another show of that type until Update counts
 * ADS_INTERVAL_TIMER minutes down. OnApplicationFocus shows the resume/quit ad when focus returns,
 * except on the first return after any interstitial was shown.
 */
using GoogleMobileAds.Api;
using System;
using UnityEngine;

public class AdMobManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last instance to wake wins. The static SetNotShowOne works through it
    /// and does nothing while it is null.
    /// </summary>
    public static AdMobManager Instance;

    public string android_line_banner_id = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
    public string android_interstitial_full_banner_id = "YOUR_ANDROID_FULL_BANNER_AD_UNIT_ID";
    public string android_interstitial_resume_quit_id = "YOUR_ANDROID_RESUME_QUIT_AD_UNIT_ID";

    public string ios_line_banner_id;
    public string ios_interstitial_full_banner_id;
    public string ios_interstitial_resume_quit_id;

    private BannerView _bannerView = null;
    private InterstitialAd _interstitialAd_FULL_BANNER = null;
    private InterstitialAd _interstitialAd_RESUME_QUIT = null;

    /// <summary>
    /// While true, the matching interstitial type is in cooldown and cannot be shown. Closing the
    /// ad does not clear it; only reset_FULL_BANNER_ADS_INTERVAL does, once the timer runs out.
    /// </summary>
    private bool _isVisible_FULL_BANNER_ADS = false;
    private bool _isVisible_RESUME_QUIT_ADS = false;

    /// <summary>
    /// Seconds left in each cooldown. Update only lowers them while the matching visible flag is
    /// true.
    /// </summary>
    private float _deltaT_FULL_BANNER_ADS = 0f;
    private float _deltaT_RESUME_QUIT_ADS = 0f;

    /// <summary>
    /// False by default, so loadInterstitialAD_RESUME_QUIT returns early and leaves that ad null.
    /// Showing a RESUME_QUIT ad then stops at the null check.
    /// </summary>
    [HideInInspector]
    public bool bIsUseQuitAds = false;

    [SerializeField]
    public bool bIsUseAppFocus = false;

    /// <summary>
    /// When true, the next focus return is used up without showing an ad.
    /// </summary>
    private bool _isAdsNotShowOne = true;

    public bool bIsUseFullBanner = true;
    public bool bIsUseAdMob = true;

    void Awake()
    {
        Instance = this;

        // These lines overwrite any IDs set in the inspector, so PlatformManager's singleton must
        // be ready by Awake.
        android_line_banner_id = CSingleton<PlatformManager>.Instance.android_line_banner_id;
        ios_line_banner_id = CSingleton<PlatformManager>.Instance.ios_line_banner_id;

        android_interstitial_full_banner_id = CSingleton<PlatformManager>.Instance.android_full_banner_id;
        ios_interstitial_full_banner_id = CSingleton<PlatformManager>.Instance.ios_full_banner_id;

        android_interstitial_resume_quit_id = CSingleton<PlatformManager>.Instance.android_banner_resume_quit_id;
        ios_interstitial_resume_quit_id = CSingleton<PlatformManager>.Instance.ios_banner_resume_quit_id;
    }

    public void Start()
    {
        if (PlatformManager.IsUseInternet() == false)
        {
            return;
        }

        // reset runs first so both cooldowns hold a full interval before any ad can be shown. It
        // also clears the skip flag, so the first focus return can show an ad.
        reset();

        loadBannerView();
        loadInterstitialAD_FULL_BANNER();
        loadInterstitialAD_RESUME_QUIT();
    }

    /// <summary>
    /// The parameter is inverted: true turns ads off. Only the banner is destroyed. The
    /// interstitials stay loaded but are blocked by the bIsUseAdMob checks. Turning ads back on
    /// rebuilds the banner, and loadBannerView leaves it hidden.
    /// </summary>
    public void SetNotUseAdmob(bool enable)
    {
        bIsUseAdMob = !enable;

        if (!bIsUseAdMob)
        {
            if (_bannerView != null)
            {
                _bannerView.Destroy();
                _bannerView = null;
            }
        }
        else
        {
            if (_bannerView == null)
                loadBannerView();
        }
    }


    /// <summary>
    /// Passing true makes the next focus return skip its ad.
    /// </summary>
    public static void SetNotShowOne(bool isShow)
    {
        if (Instance == null)
            return;

        Instance._isAdsNotShowOne = isShow;
    }

     public void OnApplicationFocus(bool focus)
     {
        if (PlatformManager.IsUseInternet() == false)
        {
            return;
        }

        // Losing focus never shows an ad; only gaining focus does.
        if (focus == false)
        {
            return;
        }

        if (bIsUseAppFocus == false || bIsUseAdMob == false)
        {
            return;
        }

        if (_isAdsNotShowOne)
        {
            _isAdsNotShowOne = false;
            return;
        }

        SHOW_INTERSTITIAL_ADS((int)AD_INTERSTITIAL_TYPE.RESUME_QUIT);
    }

    /// <summary>
    /// The int is cast to AD_INTERSTITIAL_TYPE, and any value other than the two handled ones does
    /// nothing. An ad is shown only if it is loaded and not in cooldown.
    /// </summary>
    public void SHOW_INTERSTITIAL_ADS(int type)
    {
        if (PlatformManager.IsUseInternet() == false || bIsUseAdMob == false)
        {
            return;
        }

        switch ((AD_INTERSTITIAL_TYPE)type)
        {
            case AD_INTERSTITIAL_TYPE.FULL_BANNER:
                {
                    if (_interstitialAd_FULL_BANNER == null || _interstitialAd_FULL_BANNER.IsLoaded() == false)
                        return;

                    if (_isVisible_FULL_BANNER_ADS)
                        return;

                    show_FULL_BANNER_ADS();
                }
                break;
            case AD_INTERSTITIAL_TYPE.RESUME_QUIT:
                {
                    if (_interstitialAd_RESUME_QUIT == null || _interstitialAd_RESUME_QUIT.IsLoaded() == false)
                        return;

                    if (_isVisible_RESUME_QUIT_ADS)
                        return;
                    show_RESUME_QUIT_ADS();

                }
                break;
        }
    }

    /// <summary>
    /// Does nothing while the banner is null, for example with ads turned off or no internet.
    /// </summary>
    public void SHOW_BANNER_ADS(bool isVisible)
    {
        if (PlatformManager.IsUseInternet() == false)
        {
            return;
        }

        if (_bannerView != null)
        {
            if(isVisible)
                _bannerView.Show();
            else
                _bannerView.Hide();
        }
    }

    /// <summary>
    /// Uses the same internet check as Start, since no ad objects exist when Start returned early.
    /// </summary>
    public void OnDestroy()
    {
        if (PlatformManager.IsUseInternet() == false)
        {
            return;
        }

        if (_bannerView != null)
            _bannerView.Destroy();

        if (_interstitialAd_FULL_BANNER != null)
            _interstitialAd_FULL_BANNER.Destroy();

        if (_interstitialAd_RESUME_QUIT != null)
            _interstitialAd_RESUME_QUIT.Destroy();
    }

    private void show_FULL_BANNER_ADS()
    {
        // The feature flag is checked again here. If it is off, nothing is shown and no cooldown
        // starts.
        if(bIsUseFullBanner == false || bIsUseAdMob == false)
        {
            return;
        }

        _interstitialAd_FULL_BANNER.Show();
        _isVisible_FULL_BANNER_ADS = true;

        // Set so the next OnApplicationFocus(true) skips its ad instead of showing the resume/quit
        // ad right after this one.
        _isAdsNotShowOne = true;
    }

    private void show_RESUME_QUIT_ADS()
    {
        if (bIsUseQuitAds == false || bIsUseAdMob == false)
        {
            return;
        }

        _interstitialAd_RESUME_QUIT.Show();
        _isVisible_RESUME_QUIT_ADS = true;

        _isAdsNotShowOne = true;
    }

    private void Update()
    {
        // Cooldowns do not run while ads are off, so a cooldown started earlier stays paused.
        if (PlatformManager.IsUseInternet() == false || bIsUseAdMob == false)
        {
            return;
        }

        update_FULL_BANNER_ADS_INTERVAL();
        update_RESUME_QUIT_ADS_INTERVAL();
    }

    #region Banner View
    private void loadBannerView()
    {
        string unitID = string.Empty;
        unitID = android_line_banner_id;
        // Every load uses the android_* unit ID fields.
        _bannerView = new BannerView(unitID, AdSize.Banner, AdPosition.Bottom);
        _bannerView.OnAdLoaded += onHandlerbannerViewOnLoad;
        _bannerView.OnAdFailedToLoad += onHandlerbannerViewOnFailedToLoad;
        _bannerView.OnAdClosed += onHandlerbannerViewOnClosed;
        requestBannerViewADS();
        // The banner is requested and then hidden at once. Callers make it visible with
        // SHOW_BANNER_ADS(true).
        SHOW_BANNER_ADS(false);
    }

    private void requestBannerViewADS()
    {
        AdRequest request = new AdRequest.Builder().Build();
        _bannerView.LoadAd(request);
    }

    void onHandlerbannerViewOnLoad(object sender, EventArgs arg)
    {
        
    }

    void onHandlerbannerViewOnFailedToLoad(object sender, EventArgs arg)
    {
        // Requests again right away, with no delay.
        requestBannerViewADS();
    }

    void onHandlerbannerViewOnClosed(object sender, EventArgs arg)
    {
        
    }
    #endregion

    #region Interstitial
    private void loadInterstitialAD_FULL_BANNER()
    {
        // When this returns early, _interstitialAd_FULL_BANNER stays null, and
        // SHOW_INTERSTITIAL_ADS then ignores FULL_BANNER.
        if(bIsUseAdMob == false || bIsUseFullBanner == false)
        {
            return;
        }

        string unitID = string.Empty;
        unitID = android_interstitial_full_banner_id;
        _interstitialAd_FULL_BANNER = new InterstitialAd(unitID);
        _interstitialAd_FULL_BANNER.OnAdLoaded += onHandlerInterstitial_FULL_BANNER_OnLoad;
        _interstitialAd_FULL_BANNER.OnAdFailedToLoad += onHandlerInterstitial_FULL_BANNER_OnFailedToLoad;
        _interstitialAd_FULL_BANNER.OnAdClosed += onHandlerInterstitial_FULL_BANNER_OnClosed;
        reqeusetInterstitial_FULL_BANNER();
    }

    private void reqeusetInterstitial_FULL_BANNER()
    {
        AdRequest request = new AdRequest.Builder().Build();
        _interstitialAd_FULL_BANNER.LoadAd(request);
    }

    void onHandlerInterstitial_FULL_BANNER_OnLoad(object sender, EventArgs args)
    {

    }

    void onHandlerInterstitial_FULL_BANNER_OnFailedToLoad(object sender, EventArgs args)
    {
        reqeusetInterstitial_FULL_BANNER();
    }

    void onHandlerInterstitial_FULL_BANNER_OnClosed(object sender, EventArgs args)
    {
        // After the ad closes, a new one is requested so the next show finds one loaded.
        reqeusetInterstitial_FULL_BANNER();
    }


    private void loadInterstitialAD_RESUME_QUIT()
    {
        if (bIsUseAdMob == false || bIsUseQuitAds == false)
        {
            return;
        }

        string unitID = string.Empty;
        unitID = android_interstitial_resume_quit_id;
        _interstitialAd_RESUME_QUIT = new InterstitialAd(unitID);
        _interstitialAd_RESUME_QUIT.OnAdLoaded += onHandlerInterstitial_RESUME_QUIT_OnLoad;
        _interstitialAd_RESUME_QUIT.OnAdFailedToLoad += onHandlerInterstitial_RESUME_QUIT_OnFailedToLoad;
        _interstitialAd_RESUME_QUIT.OnAdClosed += onHandlerInterstitial_RESUME_QUIT_OnClosed;
        reqeusetInterstitial_RESUME_QUIT();
    }

    private void reqeusetInterstitial_RESUME_QUIT()
    {
        AdRequest request = new AdRequest.Builder().Build();
        _interstitialAd_RESUME_QUIT.LoadAd(request);
    }

    void onHandlerInterstitial_RESUME_QUIT_OnLoad(object sender, EventArgs args)
    {
        Debug.Log(" INTERSTITIAL ON HANDLER RESUME QUIT ON LOADED ");
    }

    void onHandlerInterstitial_RESUME_QUIT_OnFailedToLoad(object sender, EventArgs args)
    {
        Debug.Log(" INTERSTITIAL ON HANDLER RESUME QUIT ON FAILED TO LOAD ");
        reqeusetInterstitial_RESUME_QUIT();
    }

    void onHandlerInterstitial_RESUME_QUIT_OnClosed(object sender, EventArgs args)
    {
        Debug.Log(" INTERSTITIAL ON HANDLER RESUME QUIT ON CLOSED");
        reqeusetInterstitial_RESUME_QUIT();
    }
    #endregion

    private void update_FULL_BANNER_ADS_INTERVAL()
    {
        if(bIsUseFullBanner == false)
        {
            return;
        }

        if (_isVisible_FULL_BANNER_ADS == false)
            return;

        // Uses scaled Time.deltaTime, so the cooldown slows or stops when Time.timeScale does.
        _deltaT_FULL_BANNER_ADS -= Time.deltaTime * 1f;

        if (_deltaT_FULL_BANNER_ADS <= 0f)
        {
            reset_FULL_BANNER_ADS_INTERVAL();
        }
    }

    private void update_RESUME_QUIT_ADS_INTERVAL()
    {
        if (bIsUseQuitAds == false)
        {
            return;
        }

        if (_isVisible_RESUME_QUIT_ADS == false)
            return;

        _deltaT_RESUME_QUIT_ADS -= Time.deltaTime * 1f;

        if (_deltaT_RESUME_QUIT_ADS <= 0f)
        {
            reset_RESUME_QUIT_ADS_INTERVAL();
        }
    }

    private void reset_FULL_BANNER_ADS_INTERVAL()
    {
        _isVisible_FULL_BANNER_ADS = false;
        // ADS_INTERVAL_TIMER is in minutes. For example, 3 gives 180 seconds, and the next show of
        // this type waits until Update has taken 180 seconds off.
        _deltaT_FULL_BANNER_ADS = CSingleton<_2048EventManager>.Instance.ADS_INTERVAL_TIMER * 60f;           
    }

    private void reset_RESUME_QUIT_ADS_INTERVAL()
    {
        _isVisible_RESUME_QUIT_ADS = false;
        _deltaT_RESUME_QUIT_ADS = CSingleton<_2048EventManager>.Instance.ADS_INTERVAL_TIMER * 60f;
    }

    /// <summary>
    /// Also clears the skip flag, which starts as true.
    /// </summary>
    private void reset()
    {
        _isAdsNotShowOne = false;
        reset_FULL_BANNER_ADS_INTERVAL();
        reset_RESUME_QUIT_ADS_INTERVAL();
    }
}
