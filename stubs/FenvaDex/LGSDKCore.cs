// Stand-in for the SDK core: version info, Init (the SDK's editor implementation), app log service, activity handle.
using System;
using FenvaDex.Union.Core.Scripts.Dummy.CoreInit;
using UnityEngine;

namespace FenvaDex.Union
{
    public static class LGSDKInfo
    {
        public const string CurrentSdkVersion = "stand-in";
    }

    public static class LGSDKCore
    {
        /// <summary>
        /// Runs the SDK's editor core init, which answers synchronously.
        /// </summary>
        public static void Init(Action<LGInitSuccessInfo> successCallBack, Action<int, string> failCallBack)
        {
            new LGEditorCoreInit().Init(successCallBack, failCallBack);
        }

        public static LGAppLogService AppLogService
        {
            get { return Singeton<LGAppLogService>.Instance; }
        }
    }

    public abstract class LGAbsCoreInit
    {
        public abstract void Init(Action<LGInitSuccessInfo> successCallBack, Action<int, string> failCallBack);
    }

    public class LGInitSuccessInfo
    {
        public string DeviceID;
        public string InstallID;
        public string SsID;
        public string UserUniqueID;
    }

    /// <summary>
    /// There is no A/B test service here: the listener is never called and every key reads its default.
    /// </summary>
    public class LGAppLogService : Singeton<LGAppLogService>
    {
        public void Android_registerAbConfigGetListener(Action<bool, string> onAbConfigGet)
        {
        }

        public string GetAbConfig(string key, string defaultValue)
        {
            return defaultValue;
        }
    }

    public static class LGAndroidCoreObjectFactory
    {
        public static AndroidJavaObject GetActivity()
        {
            return new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        }
    }
}
