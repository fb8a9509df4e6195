// Stand-in for the SDK's Java dev-kit side: real name, device info, added services, APM and the float ball.
using System.Collections.Generic;
using UnityEngine;

namespace FenvaDex.JavaSide
{
    /// <summary>
    /// Static side of com.ss.union.game.sdk.core.LGSDKDevKit: hands out the dev-kit services.
    /// </summary>
    public class SDKDevKit : JavaObject
    {
        public override object Call(string method, object[] args)
        {
            switch (method)
            {
                case "getRealNameManager": return RealNameManager.Instance;
                case "getDeviceInfoService": return DeviceInfoService.Instance;
                case "getAddedService": return AddedService.Instance;
                case "getApmService": return Apm.Instance;
            }
            return null;
        }
    }

    /// <summary>
    /// The device here counts as verified by an adult; the global callbacks are kept so they can be raised.
    /// </summary>
    public class RealNameManager : JavaObject
    {
        public static readonly RealNameManager Instance = new RealNameManager();
        public AndroidJavaProxy AntiAddictionGlobalCallback;
        public AndroidJavaProxy RealNameGlobalCallback;
        // Set when the device has no network: the device check then answers onFail with -1.
        public bool Offline;

        public override object Call(string method, object[] args)
        {
            switch (method)
            {
                case "checkDeviceRealName":
                    if (Offline)
                    {
                        ((AndroidJavaProxy)args[0]).Invoke("onFail", -1, "network error");
                        break;
                    }
                    ((AndroidJavaProxy)args[0]).Invoke("onSuccess", true, true);
                    break;
                case "realNameAuth":
                    RealNameGlobalCallback?.Invoke("onSuccess", true, true);
                    break;
                case "setAntiAddictionGlobalCallback":
                    AntiAddictionGlobalCallback = (AndroidJavaProxy)args[0];
                    break;
                case "setGlobalRealNameAuthCallback":
                    RealNameGlobalCallback = (AndroidJavaProxy)args[0];
                    break;
            }
            return null;
        }

        /// <summary>
        /// Raises the anti-addiction global callback, as the device does when play time runs out.
        /// </summary>
        public void TriggerAntiAddiction(int canPlayTime, bool autoPopup)
        {
            var result = new AntiAddictionResult();
            result.Fields["canPlayTime"] = canPlayTime;
            result.Fields["autoPopup"] = autoPopup;
            AntiAddictionGlobalCallback?.Invoke("onTriggerAntiAddiction", result.Handle());
        }

        private class AntiAddictionResult : JavaObject
        {
            public override object Call(string method, object[] args)
            {
                return method == "getErrNo" ? (object)0 : null;
            }
        }
    }

    /// <summary>
    /// No privacy info is collected here, so a query answers an empty JSON object.
    /// </summary>
    public class DeviceInfoService : JavaObject
    {
        public static readonly DeviceInfoService Instance = new DeviceInfoService();

        public override object Call(string method, object[] args)
        {
            switch (method)
            {
                case "queryDevicePrivacyInfo":
                    ((AndroidJavaProxy)args[0]).Invoke("onSuccess", "{}");
                    break;
                case "closeDeviceInfo":
                    ((AndroidJavaProxy)args[0]).Invoke("onSuccess", string.Empty);
                    break;
            }
            return null;
        }
    }

    /// <summary>
    /// Sensitive words, browser, protocol pages and deep links. Opened pages are recorded, not shown.
    /// </summary>
    public class AddedService : JavaObject
    {
        public static readonly AddedService Instance = new AddedService();
        public readonly List<string> Opened = new List<string>();
        public AndroidJavaProxy DeeplinkCallback;

        public override object Call(string method, object[] args)
        {
            switch (method)
            {
                case "verifySensitiveWords":
                    // No word list here, so the answer is always "could not tell" (3).
                    ((AndroidJavaProxy)args[1]).Invoke("onVerifyResult", 3);
                    break;
                case "startBrowser":
                    Opened.Add((string)args[1]);
                    break;
                case "openUserProtocol":
                case "openPrivacyProtocol":
                case "openIdentifyProtocol":
                    Opened.Add(method);
                    break;
                case "registerDeeplinkInnerCallback":
                    DeeplinkCallback = (AndroidJavaProxy)args[0];
                    break;
            }
            return null;
        }

        /// <summary>
        /// Delivers a deep link message from an inner page to the registered callback.
        /// </summary>
        public void SendDeeplink(string message)
        {
            DeeplinkCallback?.Invoke("onDeeplink", message);
        }
    }

    /// <summary>
    /// Records that it was started, its tags, reported exceptions and crash requests; it never crashes the process.
    /// </summary>
    public class Apm : JavaObject
    {
        public static readonly Apm Instance = new Apm();
        public bool Started;
        public int CrashRequests;
        public readonly List<string> Exceptions = new List<string>();
        public readonly Dictionary<string, string> Tags = new Dictionary<string, string>();

        public override object Call(string method, object[] args)
        {
            switch (method)
            {
                case "init": Started = true; break;
                case "addTags": Tags[(string)args[0]] = (string)args[1]; break;
                case "reportException": Exceptions.Add((string)args[0]); break;
                case "triggerCrash": CrashRequests++; break;
            }
            return null;
        }
    }

    /// <summary>
    /// Static side of LGFloatBallUtils: one ball, and its reward-ad volume mode.
    /// </summary>
    public class FloatBallUtils : JavaObject
    {
        public static readonly FloatBallUtils Instance = new FloatBallUtils();
        public JavaObject Ball;
        public bool InAdVolumeMode;

        public override object Call(string method, object[] args)
        {
            switch (method)
            {
                case "createBall":
                    Ball = new JavaObject();
                    if (args.Length == 3)
                    {
                        Ball.Fields["x"] = args[1];
                        Ball.Fields["y"] = args[2];
                    }
                    return Ball;
                case "tryShowAdVolumeInRewardVideoScene":
                    InAdVolumeMode = true;
                    ((AndroidJavaProxy)args[1]).Invoke("onReward");
                    break;
                case "exitAdVolumeMode":
                    InAdVolumeMode = false;
                    break;
            }
            return null;
        }
    }
}
