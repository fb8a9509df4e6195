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

        public abstract void ShowRewardAd(LGShowAdParams showAdParams);

        public abstract void Dispose();
    }

    /// <summary>
    /// Android reward video ad, shaped like LGAndroidBannerAd: Java works on the UI thread and every
    /// event is posted back to the Unity main thread.
    /// </summary>
    public class LGAndroidRewardVideoAd : LGAbsRewardVideoAd {
        private static string TAG_REWARD = "LG_AD_RewardVideo";
        private AndroidJavaObject androidRewardVideoAd;
        private RewardVideoAdLoadCallback adLoadListener;
        private RewardVideoAdInteractionCallback adInteractionListener;

        public override void Dispose() {
            if (adLoadListener != null) {
                adLoadListener.Dispose();
                adLoadListener = null;
            }

            if (adInteractionListener != null) {
                adInteractionListener.Dispose();
                adInteractionListener = null;
            }

            androidRewardVideoAd = null;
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

        public override void ShowRewardAd(LGShowAdParams showAdParams) {
            if (androidRewardVideoAd == null) {
                Log.E(TAG_REWARD + "ShowRewardAd -- androidRewardVideoAd is null... ");
                return;
            }

            var action = new AndroidJavaRunnable(delegate {
                try {
                    adInteractionListener = new RewardVideoAdInteractionCallback(this);
                    androidRewardVideoAd.Call("setInteractionCallback", adInteractionListener);
                    androidRewardVideoAd.Call("show", LGAndroidCoreObjectFactory.GetActivity(),
                        CSharpParamsToAndroidJavaObjectHelper.RitScenesTypeEnumObj(showAdParams));
                }
                catch (Exception ex) {
                    Log.E(TAG_REWARD + "_ShowRewardAd exception " + ex);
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

        /// <summary>
        /// Reads the C# actions when each event arrives, so actions bound after the load still fire.
        /// </summary>
        private class RewardVideoAdInteractionCallback : AndroidJavaProxy, IDisposable {
            private LGAndroidRewardVideoAd ad;

            public RewardVideoAdInteractionCallback(LGAndroidRewardVideoAd ad) : base(
                "com.ss.union.game.sdk.ad.ad_mediation.type.LGMediationAdRewardVideoAd$InteractionCallback") {
                this.ad = ad;
            }

            private void Post(Func<LGAndroidRewardVideoAd, Action> pick) {
                var action = ad != null ? pick(ad) : null;
                if (action != null) UnityDispatcher.PostTask(action);
            }

            public void onRewardedAdShow() { Post(a => a.OnAdShow_Interaction); }

            public void onRewardClick() { Post(a => a.OnAdClick_Interaction); }

            public void onRewardedAdClosed() { Post(a => a.OnAdClose_Interaction); }

            public void onVideoComplete() { Post(a => a.Android_OnVideoComplete_Interaction); }

            public void onVideoError() { Post(a => a.OnVideoError_Interaction); }

            public void onSkippedVideo() { Post(a => a.Android_OnSkippedVideo_Interaction); }

            public void onRewardVerify(bool rewardVerify, float rewardAmount, string rewardName) {
                if (ad != null && ad.OnRewardAdVerify_Interaction != null) {
                    var verify = ad.OnRewardAdVerify_Interaction;
                    UnityDispatcher.PostTask(delegate { verify(rewardVerify, rewardAmount, rewardName); });
                }
            }

            public void Dispose() {
                ad = null;
            }
        }
    }
}
