// Stand-in for the SDK's Java ad side: the mediation ad service, banner and reward video ads, ad DTOs.
using System;
using FenvaDex.Union;
using UnityEngine;

namespace FenvaDex.JavaSide
{
    /// <summary>
    /// Static side of com.ss.union.game.sdk.ad.LGSDKAd.
    /// </summary>
    public class SDKAd : JavaObject
    {
        public override object Call(string method, object[] args)
        {
            return method == "getMediationAdService" ? MediationAdService.Instance : null;
        }
    }

    /// <summary>
    /// Every load succeeds at once; no ad network is reached.
    /// </summary>
    public class MediationAdService : JavaObject
    {
        public static readonly MediationAdService Instance = new MediationAdService();
        public bool PersonalizedAdsBlocked;

        public override object Call(string method, object[] args)
        {
            switch (method)
            {
                case "loadBannerAd":
                    ((AndroidJavaProxy)args[2]).Invoke("onBannerAdLoad", new BannerAd().Handle());
                    break;
                case "loadRewardVideoAd":
                    var listener = (AndroidJavaProxy)args[2];
                    listener.Invoke("onRewardVideoAdLoad", new RewardVideoAd((AndroidJavaObject)args[1]).Handle());
                    listener.Invoke("onRewardVideoCached");
                    break;
                case "blockPersonalizedAds":
                    PersonalizedAdsBlocked = (bool)args[0];
                    break;
            }
            return null;
        }
    }

    public class BannerAd : JavaObject
    {
        public AndroidJavaProxy InteractionCallback;
        public bool Showing;
        public bool Destroyed;

        public override object Call(string method, object[] args)
        {
            switch (method)
            {
                case "setInteractionCallback":
                    InteractionCallback = (AndroidJavaProxy)args[0];
                    break;
                case "show":
                    Fields["x"] = args[1];
                    Fields["y"] = args[2];
                    Showing = true;
                    InteractionCallback?.Invoke("onAdShow");
                    break;
                case "remove":
                    Showing = false;
                    break;
                case "destroy":
                    Showing = false;
                    Destroyed = true;
                    break;
            }
            return null;
        }
    }

    /// <summary>
    /// Show plays the whole video at once: shown, completed, reward verified (with the request's
    /// reward name and amount), closed.
    /// </summary>
    public class RewardVideoAd : JavaObject
    {
        private readonly AndroidJavaObject request;
        public AndroidJavaProxy InteractionCallback;

        public RewardVideoAd(AndroidJavaObject request)
        {
            this.request = request;
        }

        public override object Call(string method, object[] args)
        {
            switch (method)
            {
                case "setInteractionCallback":
                    InteractionCallback = (AndroidJavaProxy)args[0];
                    break;
                case "show":
                    if (InteractionCallback == null) break;
                    InteractionCallback.Invoke("onRewardedAdShow");
                    InteractionCallback.Invoke("onVideoComplete");
                    InteractionCallback.Invoke("onRewardVerify", true, (float)request.Get<int>("rewardAmount"),
                        request.Get<string>("rewardName"));
                    InteractionCallback.Invoke("onRewardedAdClosed");
                    break;
            }
            return null;
        }
    }

    /// <summary>
    /// An ad request DTO: fields set from C#, plus its express-ad switch.
    /// </summary>
    public class AdDto : JavaObject
    {
        public override object Call(string method, object[] args)
        {
            if (method == "setCurrentIsExpressAd") Fields["isExpressAd"] = true;
            return null;
        }
    }

    /// <summary>
    /// The scene enum: one constant per scene name.
    /// </summary>
    public class GroMoreRitScenes : JavaObject
    {
        public GroMoreRitScenes()
        {
            foreach (var name in Enum.GetNames(typeof(LGRitScenesType)))
            {
                var constant = new JavaObject();
                constant.Fields["name"] = name;
                Fields[name] = constant.Handle();
            }
        }
    }
}
