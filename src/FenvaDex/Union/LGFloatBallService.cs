/*
 * Singleton facade for the floating ball that creates the Android implementation in its
 * constructor and forwards each call, throwing NotImplementedException when no implementation is
 * held. Because the Android implementation posts its work to the UI thread and discards errors,
 * these methods return before the native call runs and report no failures. Dispose forwards to an
 * empty Android Dispose, and the reference is kept afterwards.
 */
using System;

namespace FenvaDex.Union
{
    public class LGFloatBallService : Singeton<LGFloatBallService>
    {
        private LGAbsFloatBall _absFloatBall;

        public LGFloatBallService()
        {
            _absFloatBall = new LGAndroidFloatBall();
        }

        /// <summary>
        /// onRewardCallback runs later on the Unity side through UnityDispatcher, and only if the
        /// native side reports a reward.
        /// </summary>
        public void TryShowAdVolumeInRewardVideoScene(System.Action onRewardCallback)
        {
            if (_absFloatBall != null)
            {
                _absFloatBall.TryShowAdVolumeInRewardVideoScene(onRewardCallback);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        public void ExitAdVolumeMode()
        {
            if (_absFloatBall != null)
            {
                _absFloatBall.ExitAdVolumeMode();
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        public void CreateBall()
        {
            if (_absFloatBall != null)
            {
                _absFloatBall.CreateBall();
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Coordinates are passed through unchanged as ints to the native createBall.
        /// </summary>
        public void CreateBall(int x, int y)
        {
            if (_absFloatBall != null)
            {
                _absFloatBall.CreateBall(x, y);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        public void Dispose()
        {
            if (_absFloatBall != null)
            {
                _absFloatBall.Dispose();
            }
            else
            {
                throw new NotImplementedException();
            }
        }
    }
}
