/*
 * Static entry point for the dev kit. Init runs the base service's Init first, then the real-name
 * Init that registers the global native callbacks. The real-name, base and float-ball properties
 * return shared singletons, while DeviceInfoService builds a new wrapper, and with it a new
 * Android implementation, on every read. Crash triggering and APM tags are forwarded to the APM
 * singleton.
 */
using FenvaDex.Union.Core.Scripts.Dummy.CoreInit;

namespace FenvaDex.Union
{
    public static class LGSDKDevKit
    {
        public static void Init()
        {
            Singeton<LGDevKitBaseService>.Instance.Init();
            RealNameService.Init();
        }

        public static LGRealNameService RealNameService
        {
            get
            {
                return Singeton<LGRealNameService>.Instance;
            }
        }

        public static LGDevKitBaseService DevKitBaseService
        {
            get { return Singeton<LGDevKitBaseService>.Instance; }
        }

        public static LGDeviceInfoService DeviceInfoService
        {
            get { return new LGDeviceInfoService(); }
        }

        public static LGFloatBallService FloatBallService
        {
            get { return Singeton<LGFloatBallService>.Instance;}
    }

        public static void TriggerCrash()
        {
            Singeton<LGApmService>.Instance.TriggerCrash();
        }

        public static void AddApmTags(string key, string value)
        {
            Singeton<LGApmService>.Instance.AddApmTags(key, value);
        }
    }
}
