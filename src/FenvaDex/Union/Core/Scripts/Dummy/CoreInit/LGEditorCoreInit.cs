/*
 * Editor-side core initialization that reports success synchronously, within the Init call, with a
 * fixed device ID text and never calls the failure callback.
 */
using System;
using FenvaDex.Union;
using UnityEngine;


namespace FenvaDex.Union.Core.Scripts.Dummy.CoreInit
{
    public class LGEditorCoreInit : LGAbsCoreInit
    {
        public override void Init(Action<LGInitSuccessInfo> successCallBack, Action<int, string> failCallBack)
        {
            var successInfo = new LGInitSuccessInfo
            {
                DeviceID = "Editor 模拟测试,以真机为准"
            };

            // A null success callback makes Init do nothing at all.
            if (successCallBack != null)
            {
                successCallBack(successInfo);
            }
        }
    }
}
