// Stand-in for the SDK's ad module: LGSDKAd facade, ad base classes, Android ad factory and reward video ad.
using System;
using FenvaDex.Union;
using UnityEngine;

namespace FenvadexSDK.Ad.Runtime.Scripts
{
    public static class LGSDKAd
    {
        public static LGMediationAdService MediationAdService
        {
            get { return Singeton<LGMediationAdService>.Instance; }
        }
    }

    public class LGMediationAdService : Singeton<LGMediationAdService>
    {
        public LGAbsRewardVideoAd CreateRewardVideoAd()
        {
            return new LGAndroidRewardVideoAd();
        }
    }
}

namespace FenvaDex.Union
{
    public static class LGAndroidAdObjectFactory
    {
        public static readonly AndroidJavaClass LGSDKAd = new AndroidJavaClass("com.ss.union.game.sdk.ad.LGSDKAd");

        public static AndroidJavaObject GetMediationAdService()
        {
            return LGSDKAd.CallStatic<AndroidJavaObject>("getMediationAdService");
        }
    }

    public abstract class LGAbsAdTools : IDisposable
    {
        public abstract void BlockPersonalizedAds(bool block);

        public abstract void iOS_RequireIDFA(Action<bool, string> requireCallback);

        public abstract void Dispose();
    }

    public abstract class LGAbsBannerAd : IDisposable
    {
        public Action<int, string> OnLoadError;
        public Action OnBannerAdLoaded;
        public Action OnAdShow_Interaction;
        public Action OnAdOpened_Interaction;
        public Action OnAdClicked_Interaction;
        public Action<string, string> OnAdClosed_Interaction;

        public abstract void LoadBannerAd(LGBannerAdRequestParams bannerAdRequestParams);

        public abstract void ShowBannerAd(int x, int y);

        public abstract void RemoveBannerAd();

        public abstract void Dispose();
    }

    public abstract class LGAbsRewardVideoAd : IDisposable
    {
        public Action<int, string> OnLoadError;
        public Action OnRewardAdLoaded;
        public Action OnRewardAdCached;
        public Action OnAdShow_Interaction;
        public Action OnAdClick_Interaction;
        public Action OnAdClose_Interaction;
        public Action OnVideoError_Interaction;
        public Action<bool, float, string> OnRewardAdVerify_Interaction;
        public Action Android_OnSkippedVideo_Interaction;
        public Action Android_OnVideoComplete_Interaction;

        public abstract void LoadRewardAd(LGRewardVideoAdRequestParams rewardVideoAdRequestParams);

        public abstract void Dispose();
    }

    /// <summary>
    /// Android reward video ad, shaped like LGAndroidBannerAd: Java loads on the UI thread and each
    /// load event is posted back to the Unity main thread. The game never calls show (AdManager
    /// grants rewards itself), so nothing here attaches an interaction listener to the Java ad.
    /// </summary>
    public class LGAndroidRewardVideoAd : LGAbsRewardVideoAd {
        private static string TAG_REWARD = "LG_AD_RewardVideo";
        private AndroidJavaObject androidRewardVideoAd;
        private RewardVideoAdLoadCallback adLoadListener;

        public override void Dispose() {
            if (adLoadListener != null) {
                adLoadListener.Dispose();
                adLoadListener = null;
            }

            if (androidRewardVideoAd != null) {
                androidRewardVideoAd.Call("destroy");
                androidRewardVideoAd = null;
            }
        }

        public override void LoadRewardAd(LGRewardVideoAdRequestParams rewardVideoAdRequestParams) {
            var action = new AndroidJavaRunnable(delegate {
                try {
                    adLoadListener = new RewardVideoAdLoadCallback(this);
                    LGAndroidAdObjectFactory.GetMediationAdService()
                        .Call("loadRewardVideoAd", LGAndroidCoreObjectFactory.GetActivity(),
                            CSharpParamsToAndroidJavaObjectHelper.MediationRewardVideoAdDTO(rewardVideoAdRequestParams),
                            adLoadListener);
                }
                catch (Exception ex) {
                    Log.E(TAG_REWARD + "_LoadRewardAd exception " + ex);
                }
            });
            LGAndroidCoreObjectFactory.GetActivity().Call("runOnUiThread", action);
        }

        private class RewardVideoAdLoadCallback : AndroidJavaProxy, IDisposable {
            private LGAndroidRewardVideoAd ad;

            public RewardVideoAdLoadCallback(LGAndroidRewardVideoAd ad) : base(
                "com.ss.union.game.sdk.ad.ad_mediation.LGMediationAdService$MediationRewardVideoAdListener") {
                this.ad = ad;
            }

            public void onError(int code, string message) {
                if (ad != null && ad.OnLoadError != null)
                    UnityDispatcher.PostTask(delegate { ad.OnLoadError(code, message); });
            }

            public void onRewardVideoAdLoad(AndroidJavaObject rewardVideoAd) {
                if (ad != null) {
                    ad.androidRewardVideoAd = rewardVideoAd;
                    if (ad.OnRewardAdLoaded != null)
                        UnityDispatcher.PostTask(delegate { ad.OnRewardAdLoaded(); });
                }
            }

            public void onRewardVideoCached() {
                if (ad != null && ad.OnRewardAdCached != null)
                    UnityDispatcher.PostTask(delegate { ad.OnRewardAdCached(); });
            }

            public void Dispose() {
                ad = null;
            }
        }
    }
}
