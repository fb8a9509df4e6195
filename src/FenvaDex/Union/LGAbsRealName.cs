/*
 * Abstract contract for real-name verification and anti-addiction handling.
 */
using System;
using UnityEngine;

namespace FenvaDex.Union
{
    public abstract class LGAbsRealName : IDisposable
    {
        /// <summary>
        /// These three static callbacks are shared across every instance; the Android
        /// implementation reads them when a native event arrives, and while one is null its events
        /// are dropped.
        /// </summary>
        public static System.Action<LGAntiAddictionResult> GlobalAntiAddictionCallback;
        public static System.Action<bool> GlobalRealNameSuccessCallback;
        public static System.Action<int, string> GlobalRealNameFailCallback;

        public abstract void CheckDeviceRealName(System.Action<bool,bool> onSuccess = default, System.Action<int, string> onFail = default);

        public abstract void RealNameAuth();

        public abstract void Init();

        public abstract void Dispose();
    }
}
