/*
 * Singleton facade over performance monitoring that creates the Android backend in its constructor
 * and forwards each call to it. Every method throws NotImplementedException when no backend is
 * held. LGSDKDevKit reaches it through Singeton<LGApmService>.Instance for triggering crashes and
 * adding tags. Dispose disposes the backend but keeps the reference, so the singleton keeps
 * pointing at the disposed backend.
 */
using System;
using FenvaDex.Union;
using UnityEngine;

namespace FenvaDex.Union
{
    public class LGApmService :Singeton<LGApmService>
    {
        private LGAbsApm _lgAbsApm;
        
        public LGApmService()
        {
            _lgAbsApm = new LGAndroidApm();
        }

        public void ReportException(string stackTrace)
        {
            if (_lgAbsApm != null)
            {
                _lgAbsApm.ReportException(stackTrace);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        public void TriggerCrash()
        {
            if (_lgAbsApm != null)
            {
                _lgAbsApm.TriggerCrash();
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        public void AddApmTags(string key, string value)
        {
            if (_lgAbsApm != null)
            {
                _lgAbsApm.AddApmTags(key, value);
            }
            else
            {
                throw new NotImplementedException();
            }
        }
        
        public void Dispose()
        {
            if (_lgAbsApm != null)
            {
                _lgAbsApm.Dispose();
            }
            else
            {
                throw new NotImplementedException();
            }
        }
    }
}
