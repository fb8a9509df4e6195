/*
 * Singleton facade over real-name verification that creates the Android implementation in its
 * constructor and forwards each call to it. The other methods throw NotImplementedException when
 * no implementation is held, but Init has no such check.
 */
using System;

namespace FenvaDex.Union
{
    public class LGRealNameService : Singeton<LGRealNameService>
    {
        private LGAbsRealName _lgAbsRealName;

        public LGRealNameService()
        {
            _lgAbsRealName = new LGAndroidRealName();
        }

        /// <summary>
        /// Called from LGSDKDevKit.Init; the global anti-addiction and real-name events reach
        /// LGAbsRealName's static callbacks only after this registration.
        /// </summary>
        public void Init()
        {
            _lgAbsRealName.Init();
        }
        
        /// <summary>
        /// With the Android implementation, onSuccess receives isAdult first and isRealNameValid
        /// second, and both callbacks run later on the Unity side.
        /// </summary>
        public void CheckDeviceRealName(Action<bool,bool> onSuccess = default, Action<int, string> onFail = default)
        {
            if (_lgAbsRealName != null)
            {
                _lgAbsRealName.CheckDeviceRealName(onSuccess, onFail);
            }
            else
            {
                throw new NotImplementedException();
            }
        }
        
        public void RealNameAuth()
        {
            if (_lgAbsRealName != null)
            {
                _lgAbsRealName.RealNameAuth();
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Keeps the reference after disposal, so the singleton still returns this service.
        /// </summary>
        public void Dispose()
        {
            if (_lgAbsRealName != null)
            {
                _lgAbsRealName.Dispose();
            }
            else
            {
                throw new NotImplementedException();
            }
        }
    }
}
