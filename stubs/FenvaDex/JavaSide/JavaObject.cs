// Stand-in for the SDK's Java (device) side: the Java classes the Android bridge reaches by class name.
using System.Collections.Generic;
using UnityEngine;

namespace FenvaDex.JavaSide
{
    /// <summary>
    /// A Java object, or the static side of a Java class: its fields and the calls it answers.
    /// </summary>
    public class JavaObject
    {
        public readonly Dictionary<string, object> Fields = new Dictionary<string, object>();

        /// <summary>
        /// Returns null for anything not answered; the bridge turns that into default(T).
        /// </summary>
        public virtual object Call(string method, object[] args)
        {
            return null;
        }

        /// <summary>
        /// A bridge handle, for passing this object to a C# proxy.
        /// </summary>
        public AndroidJavaObject Handle()
        {
            return new AndroidJavaObject(this);
        }
    }

    public static class JavaClasses
    {
        // The static side of each Java class the project reaches through AndroidJavaClass.
        private static readonly Dictionary<string, JavaObject> Statics = new Dictionary<string, JavaObject>
        {
            { "com.unity3d.player.UnityPlayer", new UnityPlayer() },
            { "com.ss.union.game.sdk.core.LGSDKDevKit", new SDKDevKit() },
            { "com.ss.union.game.sdk.core.vapp.LGFloatBallUtils", FloatBallUtils.Instance },
            { "com.ss.union.game.sdk.ad.LGSDKAd", new SDKAd() },
        };

        public static JavaObject Static(string className)
        {
            if (!Statics.TryGetValue(className, out var peer))
            {
                peer = new JavaObject();
                Statics[className] = peer;
            }
            return peer;
        }
    }

    /// <summary>
    /// UnityPlayer.currentActivity: the activity whose runOnUiThread the bridge runs at once.
    /// </summary>
    public class UnityPlayer : JavaObject
    {
        public UnityPlayer()
        {
            Fields["currentActivity"] = new JavaObject().Handle();
        }
    }
}
