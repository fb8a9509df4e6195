/*
 * Calls the SDK's ad, real-name, device info, float ball and APM services the way the game does,
 * and checks what reaches the service objects. Callbacks are queued and delivered by
 * EngineHost.Step, so most tests assert that a value is unset before the step and set after it.
 * AdService, and the clearing of Opened, Tags and the other lists, wipe state that TestGame.Reset
 * leaves in place. RewardAd reads AdManager's private reward ad field, so tests can see which ad
 * object is current and call its callbacks.
 */
using System.Collections.Generic;
using System.Reflection;
using FenvaDex.JavaSide;
using FenvaDex.Union;
using Runtime.SDK;
using UnityEngine;
using Xunit;

/// <summary>
/// The SDK's services called as the game calls them, answered by the Java-side stand-in; callbacks
/// come back on the next frame. The Java side outlives a reset, so each test clears what it reads.
/// </summary>
public class SdkTests
{
    static LGAbsRewardVideoAd RewardAd() => (LGAbsRewardVideoAd)typeof(AdManager)
        .GetField("_lgAbsRewardVideoAd", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AdManager.Instance);

    /// <summary>
    /// Clears the request list, the banner and both flags, so each test starts with no ads
    /// requested, fills enabled and personalized ads allowed.
    /// </summary>
    static MediationAdService AdService()
    {
        var service = MediationAdService.Instance;
        service.RewardAds.Clear();
        service.Banner = null;
        service.NoFill = false;
        service.PersonalizedAdsBlocked = false;
        return service;
    }

    [Fact]
    public void InitSdkStartsTheDevKitWhoseGlobalRealNameCallbacksReachSdkManager()
    {
        TestGame.Reset();
        var realName = RealNameManager.Instance;
        // Clears the global callbacks and the APM flag, so the test sees InitSDK set them up
        // again.
        realName.RealNameGlobalCallback = realName.AntiAddictionGlobalCallback = null;
        Apm.Instance.Started = false;
        int started = 0;

        // InitSDK starts APM and runs the device real-name check; its result arrives on the next
        // step and calls the start callback once.
        SDKManager.Instance.InitSDK(() => started++, null);
        EngineHost.Step();
        Assert.True(Apm.Instance.Started);
        Assert.Equal(1, started); // the device check: a verified adult
        Assert.True(SDKManager.Instance.RealNameInfo.isAdult);

        // A later auth call reaches the same start callback through the global callback InitSDK
        // registered, raising the count to 2.
        LGSDKDevKit.RealNameService.RealNameAuth(); // answered through the global callback
        EngineHost.Step();
        Assert.Equal(2, started);

        // The anti-addiction trigger asks to quit only on the next frame.
        realName.TriggerAntiAddiction(0, true);
        Assert.False(EngineHost.QuitRequested);
        EngineHost.Step();
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void DevKitBaseServiceReachesTheAddedService()
    {
        TestGame.Reset();
        var added = AddedService.Instance;
        added.Opened.Clear();
        var service = LGSDKDevKit.DevKitBaseService;
        SensitiveWordsEnum verdict = 0;
        string deeplink = null;

        service.VerifySensitiveWords("hello", r => verdict = r);
        service.Android_RegisterDeepLinkInnerCallBack(m => deeplink = m);
        service.Android_StartBrowser("https://example.com/");
        service.OpenUserProtocol();
        service.OpenPrivacyProtocol();
        service.OpenIdentifyProtocol();
        added.SendDeeplink("inner page");
        // Dispose comes after the deeplink is sent, yet the callback still arrives on the next
        // step.
        service.Dispose();
        Assert.Null(deeplink);
        EngineHost.Step();

        Assert.Equal(SensitiveWordsEnum.UNKNOW, verdict);
        Assert.Equal("inner page", deeplink);
        // The browser URL and the three protocol pages are recorded in call order.
        Assert.Equal(new[] { "https://example.com/", "openUserProtocol", "openPrivacyProtocol", "openIdentifyProtocol" },
            added.Opened);
    }

    [Fact]
    public void DeviceInfoServiceAnswersEmptyInfoAndTheCloseMessage()
    {
        TestGame.Reset();
        Dictionary<string, object> info = null;
        string closed = null;
        int fails = 0;

        LGSDKDevKit.DeviceInfoService.QueryDevicePrivacyInfo(i => info = i, (c, m) => fails++);
        LGSDKDevKit.DeviceInfoService.CloseDeviceInfo(m => closed = m, (c, m) => fails++);
        EngineHost.Step();

        // Both queries succeed on the step with empty results, an empty dictionary and an empty
        // close message, and neither failure callback runs.
        Assert.Empty(info);
        Assert.Equal("", closed);
        Assert.Equal(0, fails);
    }

    [Fact]
    public void FloatBallServiceRunsOnTheUiThreadAndRewards()
    {
        TestGame.Reset();
        var utils = FloatBallUtils.Instance;
        var service = LGSDKDevKit.FloatBallService;
        int rewards = 0;

        // The given coordinates end up in the ball's fields, while the call without them builds a
        // ball with no y entry.
        service.CreateBall(40, 300);
        Assert.Equal(300, utils.Ball.Fields["y"]);
        service.CreateBall();
        Assert.False(utils.Ball.Fields.ContainsKey("y"));

        // Ad volume mode turns on at once; the reward callback runs once, on the next step.
        service.TryShowAdVolumeInRewardVideoScene(() => rewards++);
        Assert.True(utils.InAdVolumeMode);
        EngineHost.Step();
        Assert.Equal(1, rewards);
        // Exiting and disposing leave the mode off.
        service.ExitAdVolumeMode();
        service.Dispose();
        Assert.False(utils.InAdVolumeMode);
    }

    [Fact]
    public void ApmTagsExceptionsAndCrashReachTheApmService()
    {
        TestGame.Reset();
        var apm = Apm.Instance;
        apm.Tags.Clear();
        apm.Exceptions.Clear();
        apm.CrashRequests = 0;

        // These calls reach the APM service at once, with no step needed.
        LGSDKDevKit.AddApmTags("level", "3");
        Singeton<LGApmService>.Instance.ReportException("at Game.Start()");
        LGSDKDevKit.TriggerCrash();

        Assert.Equal("3", apm.Tags["level"]);
        Assert.Equal(new[] { "at Game.Start()" }, apm.Exceptions);
        Assert.Equal(1, apm.CrashRequests);
    }

    [Fact]
    public void BannerAdLoadsShowsAndIsRemovedAndDestroyed()
    {
        TestGame.Reset();
        var service = AdService();
        var ad = new LGAndroidBannerAd();
        var events = new List<string>();
        ad.OnBannerAdLoaded = () => events.Add("loaded");
        ad.OnAdShow_Interaction = () => events.Add("show");
        ad.OnAdClicked_Interaction = () => events.Add("clicked");
        ad.OnAdClosed_Interaction = (a, b) => events.Add("closed");

        // The request parameters are passed on under the keys codeID, refreshTime and
        // allowShowCloseBtn.
        ad.LoadBannerAd(new LGBannerAdRequestParams { android_AdId = "b1", refreshTime = 30, allowShowCloseBtn = true });
        var banner = service.Banner;
        Assert.Equal("b1", banner.Request.Get<string>("codeID"));
        Assert.Equal(30, banner.Request.Get<int>("refreshTime"));
        Assert.True(banner.Request.Get<bool>("allowShowCloseBtn"));
        // The load callback arrives on this step.
        EngineHost.Step();

        // Showing takes effect at once with the given y; the interaction callback takes event
        // names as strings.
        ad.ShowBannerAd(0, 600);
        Assert.True(banner.Showing);
        Assert.Equal(600, banner.Fields["y"]);
        banner.InteractionCallback.Invoke("onAdClicked"); // the player taps it, then closes it
        banner.InteractionCallback.Invoke("onAdClosed");
        EngineHost.Step();
        // All four events fire in order after the step.
        Assert.Equal(new[] { "loaded", "show", "clicked", "closed" }, events);

        // Removing hides the banner, and disposing destroys it.
        ad.RemoveBannerAd();
        Assert.False(banner.Showing);
        ad.Dispose();
        Assert.True(banner.Destroyed);
    }

    [Fact]
    public void AdToolsBlockPersonalizedAds()
    {
        TestGame.Reset();
        var service = AdService();

        // Passing true sets the blocked flag on the service.
        new LGAndroidAdTools().BlockPersonalizedAds(true);

        Assert.True(service.PersonalizedAdsBlocked);
    }

    [Fact]
    public void AdManagerRewardAdLoadPathHandlesErrorLoadCacheAndVerify()
    {
        TestGame.Reset();
        var service = AdService();
        var manager = AdManager.Instance;
        var rewards = new List<string>();
        // The show parameters are stored first and later copied into each reward ad request.
        manager.ShowRewardVideoAd(new AdParams { rewardName = "coin", rewardAmount = 5, OnReward = (n, a) => rewards.Add(n + a) });

        // With NoFill set, the load fails on the step and the failed ad is released.
        service.NoFill = true;
        manager.LoadRewardVideoAd(true);
        EngineHost.Step();
        Assert.Null(RewardAd()); // the failed ad was released

        service.NoFill = false;
        manager.LoadRewardVideoAd(true); // the error ended the loading
        Assert.Equal("coin", service.RewardAds[0].Request.Get<string>("rewardName"));
        Assert.Equal(5, service.RewardAds[0].Request.Get<int>("rewardAmount"));
        EngineHost.Step();
        Assert.Equal(2, rewards.Count); // cached with autoShow grants it

        // The verify callback grants the stored reward again as coin5, whatever name and amount it
        // is given.
        RewardAd().OnRewardAdVerify_Interaction(true, 1f, "other"); // listened to since it loaded
        Assert.Equal(new[] { "coin5", "coin5", "coin5" }, rewards);
    }

    [Fact]
    public void BannerShowAndRemoveAreRefusedWithoutALoadedAd()
    {
        TestGame.Reset();
        var service = AdService();
        var ad = new LGAndroidBannerAd();
        bool shown = false;
        ad.OnAdShow_Interaction = () => shown = true;

        ad.ShowBannerAd(0, 0);
        ad.RemoveBannerAd();
        // Show and remove each log one error while no ad is loaded.
        Assert.Equal(2, EngineHost.Errors.FindAll(e => e.Contains("androidBannerAd is null")).Count);

        ad.LoadBannerAd(new LGBannerAdRequestParams());
        // After Dispose, showing reaches neither the service's banner nor the show callback.
        ad.Dispose();
        ad.ShowBannerAd(0, 0);
        EngineHost.Step();
        Assert.False(service.Banner.Showing);
        Assert.False(shown);
    }

    [Fact]
    public void RewardAdHasOneLoadingRequestAtATime()
    {
        TestGame.Reset();
        var service = AdService();

        // A second load while the first is pending is ignored, so one request is made.
        AdManager.Instance.LoadRewardVideoAd();
        AdManager.Instance.LoadRewardVideoAd();
        Assert.Single(service.RewardAds);

        EngineHost.Step(); // loaded and cached end the loading
        // Once the first ad has loaded, a new call makes a second request.
        AdManager.Instance.LoadRewardVideoAd();
        Assert.Equal(2, service.RewardAds.Count);
    }

    [Fact]
    public void ClosedRewardAdIsReleasedAndTheNextOneLoadsWithoutShowing()
    {
        TestGame.Reset();
        var service = AdService();
        int rewards = 0;
        AdManager.Instance.ShowRewardVideoAd(new AdParams { rewardName = "gem", rewardAmount = 2, OnReward = (n, a) => rewards++ });
        AdManager.Instance.LoadRewardVideoAd();
        EngineHost.Step();
        var closed = RewardAd();

        // Closing destroys the current ad and at once requests a new one with the stored reward
        // name; the current ad field now holds the new ad.
        closed.OnAdClose_Interaction();
        Assert.True(service.RewardAds[0].Destroyed);
        Assert.Equal(2, service.RewardAds.Count);
        Assert.Equal("gem", service.RewardAds[1].Request.Get<string>("rewardName"));
        Assert.NotSame(closed, RewardAd());
        // After the step the new ad has loaded but is not shown, so only one reward is ever
        // granted.
        EngineHost.Step();
        Assert.False(service.RewardAds[1].Destroyed);
        Assert.Equal(1, rewards);
    }
}
