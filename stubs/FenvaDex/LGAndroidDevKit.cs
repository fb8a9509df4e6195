// Stand-in for the SDK's Android dev-kit classes: APM agent and APM, base services (sensitive words, browser, protocols, deep link), device info.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

namespace FenvaDex.Union
{
    public static class ApmAgent
    {
        public static void Init()
        {
            LGAndroidDevKitObjectFactory.LGSDKDevKit.CallStatic<AndroidJavaObject>("getApmService").Call("init");
        }
    }

    public class LGAndroidApm : LGAbsApm
    {
        private static AndroidJavaObject Apm =
            LGAndroidDevKitObjectFactory.LGSDKDevKit.CallStatic<AndroidJavaObject>("getApmService");

        public override void ReportException(string stackTrace)
        {
            Apm.Call("reportException", stackTrace);
        }

        public override void TriggerCrash()
        {
            Apm.Call("triggerCrash");
        }

        public override void AddApmTags(string key, string value)
        {
            Apm.Call("addTags", key, value);
        }

        public override void Dispose()
        {
        }
    }

    public class LGAndroidDevKitBase : LGAbsDevKitBase
    {
        private const string Interface_Sensitive_Words_Callback =
            "com.ss.union.game.sdk.core.valueAdded.callback.ISensitiveWordsCallback";

        public override void VerifySensitiveWords(string sensitiveWords, Action<SensitiveWordsEnum> verifyResult)
        {
            LGAndroidDevKitObjectFactory.GetAddedService()
                .Call("verifySensitiveWords", sensitiveWords, new SensitiveWordsCallback(verifyResult));
        }

        public override void Android_StartBrowser(string url)
        {
            LGAndroidDevKitObjectFactory.GetAddedService()
                .Call("startBrowser", LGAndroidCoreObjectFactory.GetActivity(), url);
        }

        public override void Android_RegisterDeepLinkInnerCallBack(Action<string> deeplinkFromInnerCallback)
        {
            LGAndroidDevKitObjectFactory.GetAddedService()
                .Call("registerDeeplinkInnerCallback", new DeeplinkCallback(deeplinkFromInnerCallback));
        }

        public override void OpenUserProtocol()
        {
            LGAndroidDevKitObjectFactory.GetAddedService().Call("openUserProtocol", LGAndroidCoreObjectFactory.GetActivity());
        }

        public override void OpenPrivacyProtocol()
        {
            LGAndroidDevKitObjectFactory.GetAddedService().Call("openPrivacyProtocol", LGAndroidCoreObjectFactory.GetActivity());
        }

        public override void OpenIdentifyProtocol()
        {
            LGAndroidDevKitObjectFactory.GetAddedService().Call("openIdentifyProtocol", LGAndroidCoreObjectFactory.GetActivity());
        }

        public override void Dispose()
        {
        }

        private sealed class SensitiveWordsCallback : AndroidJavaProxy
        {
            private Action<SensitiveWordsEnum> _verifyResult;

            public SensitiveWordsCallback(Action<SensitiveWordsEnum> verifyResult) : base(Interface_Sensitive_Words_Callback)
            {
                _verifyResult = verifyResult;
            }

            // result is the SensitiveWordsEnum number.
            public void onVerifyResult(int result)
            {
                if (_verifyResult != null)
                {
                    UnityDispatcher.PostTask(() => { _verifyResult((SensitiveWordsEnum)result); });
                }
            }
        }

        private sealed class DeeplinkCallback : AndroidJavaProxy
        {
            private Action<string> _onDeeplink;

            public DeeplinkCallback(Action<string> onDeeplink) : base(LGAndroidDevKitObjectFactory.Interface_DeepLink_Callback)
            {
                _onDeeplink = onDeeplink;
            }

            public void onDeeplink(string message)
            {
                if (_onDeeplink != null)
                {
                    UnityDispatcher.PostTask(() => { _onDeeplink(message); });
                }
            }
        }
    }

    public class LGAndroidDeviceInfo : LGAbsDeviceInfo
    {
        public override void QueryDevicePrivacyInfo(Action<Dictionary<string, object>> onSuccess, Action<int, string> onFail)
        {
            LGAndroidDevKitObjectFactory.GetDeviceInfoService()
                .Call("queryDevicePrivacyInfo", new QueryDeviceInfoCallback(onSuccess, onFail));
        }

        public override void CloseDeviceInfo(Action<string> onSuccess, Action<int, string> onFail)
        {
            LGAndroidDevKitObjectFactory.GetDeviceInfoService()
                .Call("closeDeviceInfo", new CloseDeviceInfoCallback(onSuccess, onFail));
        }

        /// <summary>
        /// Java answers the privacy info as a JSON object, read here into a dictionary.
        /// </summary>
        private sealed class QueryDeviceInfoCallback : AndroidJavaProxy
        {
            private Action<Dictionary<string, object>> _onSuccess;
            private Action<int, string> _onFail;

            public QueryDeviceInfoCallback(Action<Dictionary<string, object>> onSuccess, Action<int, string> onFail)
                : base(LGAndroidDevKitObjectFactory.Interface_Query_Device_Info_Callback)
            {
                _onSuccess = onSuccess;
                _onFail = onFail;
            }

            public void onSuccess(string infoJson)
            {
                if (_onSuccess != null)
                {
                    var info = JsonConvert.DeserializeObject<Dictionary<string, object>>(infoJson);
                    UnityDispatcher.PostTask(() => { _onSuccess(info); });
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

        private sealed class CloseDeviceInfoCallback : AndroidJavaProxy
        {
            private Action<string> _onSuccess;
            private Action<int, string> _onFail;

            public CloseDeviceInfoCallback(Action<string> onSuccess, Action<int, string> onFail)
                : base(LGAndroidDevKitObjectFactory.Interface_Close_Device_Info)
            {
                _onSuccess = onSuccess;
                _onFail = onFail;
            }

            public void onSuccess(string message)
            {
                if (_onSuccess != null)
                {
                    UnityDispatcher.PostTask(() => { _onSuccess(message); });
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
    }
}
