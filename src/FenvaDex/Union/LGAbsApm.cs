/*
 * Abstract contract for performance-monitoring backends: reporting exception stack traces, forcing
 * a crash, tagging reports with key-value pairs, and disposal.
 */
using System;
using UnityEngine;

namespace FenvaDex.Union
{
    
    public abstract class LGAbsApm : IDisposable
    {

        public abstract void ReportException(string stackTrace);

        public abstract void TriggerCrash();

        public abstract void AddApmTags(string key, string value);

        public abstract void Dispose();
    }
}
