/*
 * Android floating-ball implementation that forwards each request to static methods of a native
 * utility class. Every public method wraps its native call in an AndroidJavaRunnable and hands it
 * to the current activity's runOnUiThread, so the work runs on the Android UI thread and the C#
 * method does not wait for it. Any exception thrown inside the runnable is caught and discarded,
 * so the caller gets no signal of failure. Rewards come back through a Java proxy that queues the
 * C# callback with UnityDispatcher.
 */
using UnityEngine;

namespace FenvaDex.Union
{
    public class LGAndroidFloatBall : LGAbsFloatBall
    {
        public static readonly AndroidJavaClass LGFloatBallUtils =
                new AndroidJavaClass("com.ss.union.game.sdk.core.vapp.LGFloatBallUtils");

        public override void TryShowAdVolumeInRewardVideoScene(System.Action onRewardCallback)
        {
            // The activity is fetched again inside the runnable, at the moment it runs on the UI
            // thread.
            var task = new AndroidJavaRunnable(() =>
            {
                try
                {
                    LGFloatBallUtils.CallStatic("tryShowAdVolumeInRewardVideoScene",
                        LGAndroidCoreObjectFactory.GetActivity(),
                        new AndroidAdVolumeRewardCallback(onRewardCallback));
                }
                catch
                {
                }
            });
            LGAndroidCoreObjectFactory.GetActivity().Call("runOnUiThread", task);
        }

        public override void ExitAdVolumeMode()
        {
            var task = new AndroidJavaRunnable(() =>
            {
                try
                {
                    LGFloatBallUtils.CallStatic("exitAdVolumeMode");
                }
                catch
                {
                }
            });
            LGAndroidCoreObjectFactory.GetActivity().Call("runOnUiThread", task);
        }

        public override void CreateBall()
        {
            var task = new AndroidJavaRunnable(() =>
            {
                try
                {
                    // The native call's return value is requested as an AndroidJavaObject but not
                    // kept.
                    LGFloatBallUtils.CallStatic<AndroidJavaObject>("createBall",
                        LGAndroidCoreObjectFactory.GetActivity());
                }
                catch
                {
                }
            });

            LGAndroidCoreObjectFactory.GetActivity().Call("runOnUiThread", task);
        }

        public override void CreateBall(int x, int y)
        {
            var task = new AndroidJavaRunnable(() =>
            {
                try
                {
                    // x and y are passed as Java ints after the activity, so the three-argument
                    // native createBall is the one selected.
                    LGFloatBallUtils.CallStatic<AndroidJavaObject>("createBall",
                        LGAndroidCoreObjectFactory.GetActivity(), x, y);
                }
                catch
                {
                }
            });

            LGAndroidCoreObjectFactory.GetActivity().Call("runOnUiThread", task);
        }

        public override void Dispose()
        {
        }

        /// <summary>
        /// Java-facing proxy for ad-volume rewards; onReward must keep that exact name, because the
        /// bridge routes calls to C# methods by the Java method name.
        /// </summary>
        private sealed class AndroidAdVolumeRewardCallback : AndroidJavaProxy
        {
            private System.Action _OnRewardCallback;

            public AndroidAdVolumeRewardCallback(System.Action onRewardCallback) : base(
                "com.ss.union.game.sdk.core.vapp.callback.LGAdVolumeRewardCallBack")
            {
                _OnRewardCallback = onRewardCallback;
            }

            public void onReward()
            {
                if (_OnRewardCallback != null)
                {
                    // onReward is called from the Java side, so the callback is queued through
                    // UnityDispatcher rather than invoked directly; a null callback means the
                    // reward is ignored.
                    UnityDispatcher.PostTask(() => { _OnRewardCallback(); });
                }
            }
        }
    }
}
