/*
 * Central access point for the native dev-kit Java class and for the fully qualified Java
 * interface names that AndroidJavaProxy callbacks implement. The LGSDKDevKit handle is built once
 * in the static initializer, and GetAddedService and GetDeviceInfoService make a new static call
 * on it each time they run. The ad-volume reward proxy and the global real-name proxy pass the
 * same interface names as literal strings, so editing a constant here does not change them.
 */
using UnityEngine;

namespace FenvaDex.Union
{
    public static class LGAndroidDevKitObjectFactory
    {
        /// <summary>
        /// Shared by the two getters here and by LGAndroidRealName, which fetches its real-name
        /// manager from it.
        /// </summary>
        public static readonly AndroidJavaClass LGSDKDevKit =
            new AndroidJavaClass("com.ss.union.game.sdk.core.LGSDKDevKit");

        public static AndroidJavaObject GetAddedService()
        {
            return LGSDKDevKit.CallStatic<AndroidJavaObject>("getAddedService");
        }

        public static AndroidJavaObject GetDeviceInfoService()
        {
            return LGSDKDevKit.CallStatic<AndroidJavaObject>("getDeviceInfoService");
        }

        /// <summary>
        /// Each constant must match the Java interface name exactly, since AndroidJavaProxy binds
        /// to the interface by this string.
        /// </summary>
        public const string Interface_Query_Device_Info_Callback =
            "com.ss.union.game.sdk.core.deviceInfo.callback.IQueryDevicePrivacyInfoCallback";
        public const string Interface_Close_Device_Info =
            "com.ss.union.game.sdk.core.deviceInfo.callback.ICloseDeviceInfoCallback";

        public const string Interface_DeepLink_Callback =
            "com.ss.union.game.sdk.core.valueAdded.callback.IDeeplinkInnerCallback";

        public const string Interface_RealName_Callback = "com.ss.union.game.sdk.core.realName.callback.LGRealNameCallback";

        public const string Interface_AntiAddiction_Global_Callback =
            "com.ss.union.game.sdk.core.antiAddiction.callback.LGAntiAddictionGlobalCallback";
        
        public const string Interface_Ad_Volume_Reward_Callback = "com.ss.union.game.sdk.core.vapp.callback.LGAdVolumeRewardCallBack";

    }
}
