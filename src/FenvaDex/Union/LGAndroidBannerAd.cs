/*
 * Android banner ad built on the mediation SDK. LoadBannerAd sends the request from the UI thread
 * with a load callback. When Java reports success, the loaded banner object is stored in
 * androidBannerAd. ShowBannerAd and RemoveBannerAd act on that stored object and do nothing until
 * a load has succeeded. The two nested proxies receive Java callbacks and repost them to the Unity
 * thread through UnityDispatcher. Dispose cuts the proxies' link back to this instance and
 * destroys the banner.
 */
using System;
using UnityEngine;

namespace FenvaDex.Union {
    public class LGAndroidBannerAd : LGAbsBannerAd {
        private static string TAG_BANNER = "LG_AD_Banner";
        private AndroidJavaObject androidBannerAd;
        private BannerAdInteractionCallback adInteractionListener;
        private BannerAdLoadCallback adLoadListener;

        /// <summary>
        /// Clearing each proxy's back reference makes any Java callback that arrives later a no-op.
        /// </summary>
        public override void Dispose() {
            if (adLoadListener != null) {
                adLoadListener.Dispose();
                adLoadListener = null;
            }

            if (adInteractionListener != null) {
                adInteractionListener.Dispose();
                adInteractionListener = null;
            }

            if (androidBannerAd != null) {
                // After destroy is called, the field is cleared, so a later Show or Remove only
                // logs an error.
                androidBannerAd.Call("destroy");
                androidBannerAd = null;
            }
        }

        public override void LoadBannerAd(LGBannerAdRequestParams bannerAdRequestParams) {
            var action = new AndroidJavaRunnable(delegate {
                try {
                    // Each load creates a fresh listener and stores it in the field, so Dispose
                    // only reaches the most recent one.
                    adLoadListener = new BannerAdLoadCallback(this);
                    LGAndroidAdObjectFactory.GetMediationAdService()
                        .Call("loadBannerAd", LGAndroidCoreObjectFactory.GetActivity(),
                            CSharpParamsToAndroidJavaObjectHelper.MediaionBannerAdDTO(bannerAdRequestParams),
                            adLoadListener);
                }
                catch (Exception ex) {
                    Log.E(TAG_BANNER + "_LoadBannerAd exception " + ex);
                }
            });
            LGAndroidCoreObjectFactory.GetActivity().Call("runOnUiThread", action);
        }

        public override void ShowBannerAd(int x, int y) {
            // The null check runs on the caller's thread, but the runnable reads androidBannerAd
            // later on the UI thread.
            if (androidBannerAd == null) {
                Log.E(TAG_BANNER + "ShowBannerAd -- androidBannerAd is null... ");
                return;
            }

            var action = new AndroidJavaRunnable(delegate {
                try {
                    // Each show attaches a new interaction proxy before show is called, so the
                    // events of that display go to this instance.
                    adInteractionListener = new BannerAdInteractionCallback(this);
                    androidBannerAd.Call("setInteractionCallback", adInteractionListener);
                    // x and y are handed to the Java show call unchanged.
                    androidBannerAd.Call("show", LGAndroidCoreObjectFactory.GetActivity(), x, y);
                }
                catch (Exception ex) {
                    Log.E(TAG_BANNER + "_ShowBannerAd exception " + ex);
                }
            });
            LGAndroidCoreObjectFactory.GetActivity().Call("runOnUiThread", action);
        }

        public override void RemoveBannerAd() {
            if (androidBannerAd == null) {
                Log.E(TAG_BANNER + "RemoveBannerAd -- androidBannerAd is null... ");
                return;
            }

            var action = new AndroidJavaRunnable(delegate {
                try {
                    androidBannerAd.Call("remove");
                }
                catch (Exception ex) {
                    Log.E(TAG_BANNER + "_RemoveBannerAd exception " + ex);
                }
            });
            LGAndroidCoreObjectFactory.GetActivity().Call("runOnUiThread", action);
        }

        /// <summary>
        /// Java calls these methods by name through the proxy, so their names and parameters must
        /// match the Java InteractionCallback interface.
        /// </summary>
        private class BannerAdInteractionCallback : AndroidJavaProxy, IDisposable {
            private LGAndroidBannerAd lgAndroidBannerAd;

            public BannerAdInteractionCallback(LGAndroidBannerAd lgAndroidBannerAd) : base(
                "com.ss.union.game.sdk.ad.ad_mediation.type.LGMediationAdBannerAd$InteractionCallback") {
                this.lgAndroidBannerAd = lgAndroidBannerAd;
            }

            public void onAdOpened() {
                // The handler null check runs on the Java callback thread. The handler itself runs
                // later on the Unity thread through PostTask.
                if (lgAndroidBannerAd != null && lgAndroidBannerAd.OnAdOpened_Interaction != null)
                    UnityDispatcher.PostTask(delegate { lgAndroidBannerAd.OnAdOpened_Interaction(); });
            }

            public void onAdClosed() {
                if (lgAndroidBannerAd != null && lgAndroidBannerAd.OnAdClosed_Interaction != null)
                    UnityDispatcher.PostTask(delegate {
                        // The banner close callback carries no details, so two empty strings fill
                        // the handler's parameters.
                        lgAndroidBannerAd.OnAdClosed_Interaction(string.Empty, string.Empty);
                    });
            }

            public void onAdClicked() {
                if (lgAndroidBannerAd != null && lgAndroidBannerAd.OnAdClicked_Interaction != null)
                    UnityDispatcher.PostTask(delegate { lgAndroidBannerAd.OnAdClicked_Interaction(); });
            }

            public void onAdShow() {
                if (lgAndroidBannerAd != null && lgAndroidBannerAd.OnAdShow_Interaction != null)
                    UnityDispatcher.PostTask(delegate { lgAndroidBannerAd.OnAdShow_Interaction(); });
            }

            /// <summary>
            /// Left-application has no matching C# event and is ignored.
            /// </summary>
            public void onAdLeftApplication() {
            }

            public void Dispose() {
                lgAndroidBannerAd = null;
            }
        }

        /// <summary>
        /// Receives the result of loadBannerAd through the Java MediationBannerAdListener
        /// interface.
        /// </summary>
        private class BannerAdLoadCallback : AndroidJavaProxy, IDisposable {
            private LGAndroidBannerAd lgAndroidBannerAd;

            public BannerAdLoadCallback(LGAndroidBannerAd lgAndroidBannerAd) : base(
                "com.ss.union.game.sdk.ad.ad_mediation.LGMediationAdService$MediationBannerAdListener") {
                this.lgAndroidBannerAd = lgAndroidBannerAd;
            }

            /// <summary>
            /// The error code and message are passed through unchanged, on the Unity thread.
            /// </summary>
            public void onError(int code, string message) {
                if (lgAndroidBannerAd != null && lgAndroidBannerAd.OnLoadError != null)
                    UnityDispatcher.PostTask(delegate { lgAndroidBannerAd.OnLoadError(code, message); });
            }

            public void onBannerAdLoad(AndroidJavaObject ad) {
                if (lgAndroidBannerAd != null) {
                    // The ad is stored before the loaded event is posted, so a handler can call
                    // ShowBannerAd straight away. A banner loaded before is destroyed first.
                    if (lgAndroidBannerAd.androidBannerAd != null)
                        lgAndroidBannerAd.androidBannerAd.Call("destroy");
                    lgAndroidBannerAd.androidBannerAd = ad;
                    if (lgAndroidBannerAd.OnBannerAdLoaded != null)
                        UnityDispatcher.PostTask(delegate { lgAndroidBannerAd.OnBannerAdLoaded(); });
                }
            }

            public void Dispose() {
                lgAndroidBannerAd = null;
            }
        }
    }
}
