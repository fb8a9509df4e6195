// Stand-in for the SDK's Java ad side: the mediation ad service, banner and reward video ads.
using System.Collections.Generic;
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
    /// Loads answer at once; no ad network is reached. Keeps the last banner and every reward video
    /// ad it handed out.
    /// </summary>
    public class MediationAdService : JavaObject
    {
        public static readonly MediationAdService Instance = new MediationAdService();
        public bool PersonalizedAdsBlocked;
        // Set when the network has no reward video to fill a request: loads then answer onError.
        public bool NoFill;
        public BannerAd Banner;
        public readonly List<RewardVideoAd> RewardAds = new List<RewardVideoAd>();

        public override object Call(string method, object[] args)
        {
            switch (method)
            {
                case "loadBannerAd":
                    Banner = new BannerAd((AndroidJavaObject)args[1]);
                    ((AndroidJavaProxy)args[2]).Invoke("onBannerAdLoad", Banner.Handle());
                    break;
                case "loadRewardVideoAd":
                    var listener = (AndroidJavaProxy)args[2];
                    if (NoFill)
                    {
                        listener.Invoke("onError", 1, "no fill");
                        break;
                    }
                    var ad = new RewardVideoAd((AndroidJavaObject)args[1]);
                    RewardAds.Add(ad);
                    listener.Invoke("onRewardVideoAdLoad", ad.Handle());
                    listener.Invoke("onRewardVideoCached");
                    break;
                case "blockPersonalizedAds":
                    PersonalizedAdsBlocked = (bool)args[0];
                    break;
            }
            return null;
        }
    }

    /// <summary>
    /// A loaded banner; show places it and reports it shown, the other interactions come from the user.
    /// </summary>
    public class BannerAd : JavaObject
    {
        public readonly AndroidJavaObject Request;
        public AndroidJavaProxy InteractionCallback;
        public bool Showing;
        public bool Destroyed;

        public BannerAd(AndroidJavaObject request)
        {
            Request = request;
        }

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

    public class RewardVideoAd : JavaObject
    {
        public readonly AndroidJavaObject Request;
        public bool Destroyed;

        public RewardVideoAd(AndroidJavaObject request)
        {
            Request = request;
        }

        public override object Call(string method, object[] args)
        {
            if (method == "destroy") Destroyed = true;
            return null;
        }
    }
}
