using UnityEngine;
using UnityEngine.UI;
using System;
using GoogleMobileAds.Api;

public class AdsManager : MonoBehaviour
{
    private BannerView bannerView;
    private InterstitialAd interstitial;
    private RewardBasedVideoAd rewardBasedVideo;

    float deltaTime = 0.0f;

    [Header("Android")]
    [SerializeField]
    private string androidAppId;

    [SerializeField]
    private string androidBannerId;

    [SerializeField]
    private string androidInterstitialId;

    [SerializeField]
    private string androidRewardedId;

    [Header("Ios")]
    [SerializeField]
    private string iosAppId;

    [SerializeField]
    private string iosBannerId;

    [SerializeField]
    private string iosInterstitialId;

    [SerializeField]
    private string iosRewardedId;

    [SerializeField]
    private float showInterstitialTime;

    [SerializeField]
    private int showInterstitialDeath;

    private bool isInGame;

    private float currentInterstitialTime;
    private int currentDeaths;

    bool videoClosed;
    bool videoReward;
    bool videoNoFill;

    bool onInterstitialClosed;

    Action<bool> onVideoClosed;

    public static string OutputMessage
    {
        set { outputMessage = value; }
    }
    private static string outputMessage = string.Empty;

    public void Start()
    {
        videoNoFill = false;
        GameManager.Instance.eventManager.onGameStarted += OnStartGame;
        GameManager.Instance.eventManager.onGameEnded += OnEndGame;

        currentInterstitialTime = 0;
        currentDeaths = 0;
        videoClosed = false;
        videoReward = false;

#if UNITY_ANDROID
        string appId = androidAppId;
#elif UNITY_IOS
        string appId = iosAppId;
#endif

        // Initialize the Google Mobile Ads SDK.
        MobileAds.Initialize(appId);

        // Get singleton reward based video ad reference
        rewardBasedVideo = RewardBasedVideoAd.Instance;

        // Called when an ad request has successfully loaded.
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        // Called when an ad request failed to load.
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        // Called when an ad is shown.
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        // Called when the ad starts to play.
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        // Called when the user should be rewarded for watching a video.
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        // Called when the ad is closed.
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        // Called when the ad click caused the user to leave the application.
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

        RequestRewardBasedVideo();
        RequestInterstitial();
        RequestBanner();
    }

    public void Update()
    {
        deltaTime += (Time.deltaTime - deltaTime) * 0.1f;

        if (isInGame)
            currentInterstitialTime += Time.deltaTime;

        if (onInterstitialClosed)
        {
            onInterstitialClosed = false;
            GameManager.Instance.audioManager.EnableMusic();
        }

        if (videoNoFill)
        {
            videoNoFill = false;
            Invoke("RequestRewardBasedVideo", GameManager.Instance.design.adsTimers.requestTime);
        }

        if (!videoReward && videoClosed)
        {
            onVideoClosed(false);
            videoClosed = false;
            videoReward = false;
            onVideoClosed = null;
            RequestRewardBasedVideo();
        }
        else if (videoReward && videoClosed)
        {
            onVideoClosed(true);
            videoClosed = false;
            videoReward = false;
            onVideoClosed = null;
            RequestRewardBasedVideo();
        }
    }

    // Returns an ad request with custom ad targeting.
    private AdRequest CreateAdRequest()
    {
        return new AdRequest.Builder().Build();
    }

    private void RequestBanner()
    {
#if UNITY_ANDROID
        string adUnitId = androidBannerId;
#elif UNITY_IOS
        string adUnitId = iosBannerId;
#endif

        // Clean up banner before reusing
        if (bannerView != null)
        {
            bannerView.Destroy();
        }

        // Create a banner at the bottom of the screen.
        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);

        // Called when an ad request has successfully loaded.
        this.bannerView.OnAdLoaded += HandleAdLoaded;
        // Called when an ad request failed to load.
        this.bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
        // Called when an ad is clicked.
        this.bannerView.OnAdOpening += HandleAdOpened;
        // Called when the user returned from the app after an ad click.
        this.bannerView.OnAdClosed += HandleAdClosed;
        // Called when the ad click caused the user to leave the application.
        this.bannerView.OnAdLeavingApplication += HandleAdLeftApplication;

        // Create an empty ad request.
        bannerView.LoadAd(CreateAdRequest());
    }

    private void RequestInterstitial()
    {
#if UNITY_ANDROID
        string adUnitId = androidInterstitialId;
#elif UNITY_IOS
        string adUnitId = iosInterstitialId;
#endif

        // Clean up interstitial before using it
        if (interstitial != null)
        {
            interstitial.Destroy();
        }

        interstitial = new InterstitialAd(adUnitId);

        // Called when an ad request has successfully loaded.
        this.interstitial.OnAdLoaded += HandleInterstitialLoaded;
        // Called when an ad request failed to load.
        this.interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        // Called when an ad is shown.
        this.interstitial.OnAdOpening += HandleInterstitialOpened;
        // Called when the ad is closed.
        this.interstitial.OnAdClosed += HandleInterstitialClosed;
        // Called when the ad click caused the user to leave the application.
        this.interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;

        // Create an empty ad request.
        interstitial.LoadAd(CreateAdRequest());
    }

    private void RequestRewardBasedVideo()
    {
#if UNITY_ANDROID
        string adUnitId = androidRewardedId;
#elif UNITY_IOS
        string adUnitId = iosRewardedId;
#endif

        this.rewardBasedVideo.LoadAd(CreateAdRequest(), adUnitId);
    }

    #region BANNER

    public void ShowBanner()
    {
        if (bannerView != null)
        {
            bannerView.Show();
        }
    }

    public void HideBanner()
    {
        if (bannerView != null)
        {
            bannerView.Hide();
        }
    }

    public bool IsRewardVideoAvailable
    {
        get { return rewardBasedVideo.IsLoaded(); }
    }

    public void ShowRewardBasedVideo(Action<bool> _onVideoClosed)
    {
        onVideoClosed = _onVideoClosed;
        rewardBasedVideo.Show();
    }

    #endregion

    #region INTERSTITIAL

    public void ShowInterstitial()
    {
        currentDeaths = 0;
        currentInterstitialTime = 0;
        interstitial.Show();
    }

    public bool IsInterstitialAvailable
    {
        get { return InterstitialConditions() && interstitial != null && interstitial.IsLoaded() && !GameManager.Instance.userData.IsPremium; }
    }

    private bool InterstitialConditions()
    {
        return currentInterstitialTime >= showInterstitialTime || currentDeaths >= showInterstitialDeath;
    }

    #endregion

    private void OnStartGame()
    {
        isInGame = true;
    }

    private void OnEndGame()
    {
        isInGame = false;
        currentDeaths++;
    }

    #region REWARDED_AND_BANNER_HANDLERS

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoLoaded event received");
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleRewardBasedVideoFailedToLoad event received with message: "
                            + args.Message);
        videoNoFill = true;
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoOpened event received");
        videoClosed = false;
        videoReward = false;
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoStarted event received");
        videoClosed = false;
        videoReward = false;
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoClosed event received");
        videoClosed = true;
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        videoReward = true;
        print("HandleRewardBasedVideoRewarded event received for "
                        + amount.ToString() + " " + type);
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoLeftApplication event received");
    }

    public void HandleAdLoaded(object sender, EventArgs args)
    {
        if (UIManager.Instance.currentPageId == MenuPages.InGamePage || GameManager.Instance.userData.IsPremium)
            bannerView.Hide();
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
    }
    #endregion

    #region INTERSTITIAL_HANDLERS

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        RequestInterstitial();
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        onInterstitialClosed = true;
        RequestInterstitial();
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
    }

    #endregion

    public void OnApplicationPause(bool pause)
    {
        if (pause == false)
        {
            currentDeaths = 0;
            currentInterstitialTime = 0;
        }
    }
}
