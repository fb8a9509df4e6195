/*
 * Thin wrapper that forwards device privacy queries and device-info closing to an Android
 * implementation created in its constructor. It has no null checks, and
 * LGSDKDevKit.DeviceInfoService creates a new instance on every access instead of reusing a
 * singleton.
 */
using System;
using System.Collections.Generic;

namespace FenvaDex.Union
{
    public class LGDeviceInfoService : Singeton<LGDeviceInfoService>
    {
        private readonly LGAbsDeviceInfo _deviceInfo;

        public LGDeviceInfoService()
        {
            _deviceInfo = new LGAndroidDeviceInfo();
        }

        public void QueryDevicePrivacyInfo(Action<Dictionary<string, object>> onSuccess,
            Action<int, string> onFail)
        {
            _deviceInfo.QueryDevicePrivacyInfo(onSuccess,onFail);
        }

        public void CloseDeviceInfo(Action<string> onSuccess, Action<int, string> onFail)
        {
            _deviceInfo.CloseDeviceInfo(onSuccess,onFail);
        }
    }
}
