/*
 * Abstract contract that LGDevKitBaseService forwards to: sensitive-word checks whose verdict
 * comes through a callback, Android browser and in-app deep-link hooks, opening three protocol
 * pages, and disposal.
 */
using System;

namespace FenvaDex.Union
{
    public abstract class LGAbsDevKitBase : IDisposable
    {
        public abstract void VerifySensitiveWords(string sensitiveWords, Action<SensitiveWordsEnum> verifyResult);

        public abstract void Android_StartBrowser(string url);

        public abstract void Android_RegisterDeepLinkInnerCallBack(Action<string> deeplinkFromInnerCallback);

        public abstract void OpenUserProtocol();

        public abstract void OpenPrivacyProtocol();

        public abstract void OpenIdentifyProtocol();

        public abstract void Dispose();
    }
}
