/*
 * Abstract contract for querying device privacy data as a string-keyed map and for closing device
 * info, both reporting through success or failure callbacks.
 */
using System;
using System.Collections.Generic;

namespace FenvaDex.Union
{
    public abstract class LGAbsDeviceInfo
    {
        public abstract void QueryDevicePrivacyInfo(Action<Dictionary<string, object>> onSuccess,
            Action<int, string> onFail);

        public abstract void CloseDeviceInfo(Action<string> onSuccess, Action<int, string> onFail);
    }
}
