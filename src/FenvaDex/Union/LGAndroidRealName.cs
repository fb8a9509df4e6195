/*
 * Android real-name verification that drives a native real-name manager through AndroidJavaProxy
 * callbacks. CheckDeviceRealName passes a new proxy on each call, so each check reports to its own
 * callbacks. Init registers two global proxies that read LGAbsRealName's static callbacks only
 * when an event arrives, so those statics can be assigned before or after Init. Every proxy method
 * is called from the Java side and hands its work to UnityDispatcher.PostTask, so results reach C#
 * code later, on the Unity side.
 */
using System;
using UnityEngine;

namespace FenvaDex.Union
{
    public class LGAndroidRealName : LGAbsRealName
    {
        /// <summary>
        /// Fetched once in the static initializer and shared by every instance.
        /// </summary>
        private static AndroidJavaObject RealNameManager = LGAndroidDevKitObjectFactory.LGSDKDevKit.CallStatic<AndroidJavaObject>("getRealNameManager");
        
        class LGRealNameCallback : AndroidJavaProxy
        {
            private System.Action<bool, bool> _onSuccess;
            private System.Action<int, string> _onFail;

            public LGRealNameCallback(System.Action<bool, bool> onSuccess = default, System.Action<int, string> onFail = default) : base(LGAndroidDevKitObjectFactory.Interface_RealName_Callback)
            {
                _onSuccess = onSuccess;
                _onFail = onFail;
            }

            /// <summary>
            /// Reorders the Java arguments: the caller's first bool is isAdult and the second is
            /// isRealNameValid, so a Java onSuccess(true, false) arrives as (false, true).
            /// </summary>
            public void onSuccess(bool isRealNameValid, bool isAdult)
            {
                if (_onSuccess != null)
                {
                    UnityDispatcher.PostTask(() => { _onSuccess(isAdult, isRealNameValid); });
                }
            }

            public void onFail(int errorCode, string errorMsg)
            {
                if (_onFail != null)
                {
                    UnityDispatcher.PostTask(() => { _onFail(errorCode, errorMsg); });
                }
            }
        }

        private sealed class AntiAddictionGlobalCallback : AndroidJavaProxy
        {
            public AntiAddictionGlobalCallback() : base(
                LGAndroidDevKitObjectFactory.Interface_AntiAddiction_Global_Callback)
            {
            }

            /// <summary>
            /// canPlayTime and autoPopup are read with Get, as Java fields rather than through
            /// getters, so both must exist as fields on the native result object; when the global
            /// callback is null nothing is read or posted.
            /// </summary>
            public void onTriggerAntiAddiction(AndroidJavaObject authGlobalResult)
            {
                if (LGAbsRealName.GlobalAntiAddictionCallback != null)
                {
                    authGlobalResult.Call<int>("getErrNo");
                    var canPlayTime = authGlobalResult.Get<int>("canPlayTime");
                    var autoPopup = authGlobalResult.Get<bool>("autoPopup");
                    var result = new LGAntiAddictionResult
                    {
                        CanPlayTime = canPlayTime,
                        AutoPopup = autoPopup
                    };
                    UnityDispatcher.PostTask(() => { LGAbsRealName.GlobalAntiAddictionCallback(result); });
                }
            }
        }

        /// <summary>
        /// Implements the same Java interface as LGRealNameCallback but reports to the static
        /// global callbacks instead of callbacks passed per call.
        /// </summary>
        private sealed class LGRealNameGlobalCallback : AndroidJavaProxy
        {
            public LGRealNameGlobalCallback() : base(
                "com.ss.union.game.sdk.core.realName.callback.LGRealNameCallback")
            {
            }

            /// <summary>
            /// Only isAdult reaches the global success callback.
            /// </summary>
            public void onSuccess(bool isRealNameValid, bool isAdult)
            {
                if (LGAbsRealName.GlobalRealNameSuccessCallback != null)
                {
                    UnityDispatcher.PostTask(() => { LGAbsRealName.GlobalRealNameSuccessCallback(isAdult); });
                }
            }

            public void onFail(int errorCode, string errorMsg)
            {
                if (LGAbsRealName.GlobalRealNameFailCallback != null)
                {
                    UnityDispatcher.PostTask(() =>
                    {
                        LGAbsRealName.GlobalRealNameFailCallback(errorCode, errorMsg);
                    });
                }
            }
        }

        public override void CheckDeviceRealName(Action<bool, bool> onSuccess = default, Action<int, string> onFail = default)
        {
            // A failure or success is delivered later through the proxy, not as a return value.
            RealNameManager.Call("checkDeviceRealName", new LGRealNameCallback(onSuccess, onFail));
        }

        public override void RealNameAuth()
        {
            // Passes the current activity to the native auth flow; no callbacks are supplied on
            // this call.
            RealNameManager.Call("realNameAuth", LGAndroidCoreObjectFactory.GetActivity());
        }

        /// <summary>
        /// Called through LGRealNameService.Init from LGSDKDevKit.Init; until it runs, no global
        /// anti-addiction or real-name events are routed to C#.
        /// </summary>
        public override void Init()
        {
            RealNameManager.Call("setAntiAddictionGlobalCallback", new AntiAddictionGlobalCallback());
            RealNameManager.Call("setGlobalRealNameAuthCallback", new LGRealNameGlobalCallback());
        }
        public override void Dispose()
        {
        }
    }
}
