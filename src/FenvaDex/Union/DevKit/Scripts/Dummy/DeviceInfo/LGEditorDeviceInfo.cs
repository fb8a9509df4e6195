/*
 * Editor implementation of the device-info contract whose two methods have empty bodies, so
 * neither the success nor the failure callback is ever called.
 */
using System;
using System.Collections.Generic;
using FenvaDex.Union;
using UnityEngine;

namespace FenvaDex.Union.DevKit.Scripts.Dummy.DeviceInfo
{
    public class LGEditorDeviceInfo: LGAbsDeviceInfo
    {
        public override void QueryDevicePrivacyInfo(Action<Dictionary<string, object>> onSuccess, Action<int, string> onFail)
        {
        }

        public override void CloseDeviceInfo(Action<string> onSuccess, Action<int, string> onFail)
        {
        }
    }
}
