/*
 * Android side of the ad tools. It forwards the personalized-ads block setting to the mediation ad
 * service on the Android UI thread, and leaves the iOS-only and dispose hooks empty.
 */
using System;
using UnityEngine;

namespace FenvaDex.Union {
    public class LGAndroidAdTools : LGAbsAdTools {
        public override void BlockPersonalizedAds(bool block) {
            // The runnable runs later on the UI thread. Any exception from the Java call is
            // dropped silently, so the caller never learns whether it failed.
            var action = new AndroidJavaRunnable(delegate {
                try {
                    LGAndroidAdObjectFactory.GetMediationAdService().Call("blockPersonalizedAds", block);
                }
                catch {
                    /*ignored*/
                }
            });
            LGAndroidCoreObjectFactory.GetActivity().Call("runOnUiThread", action);
        }

        public override void iOS_RequireIDFA(Action<bool, string> requireCallback) {
        }

        public override void Dispose() {
        }
    }
}
