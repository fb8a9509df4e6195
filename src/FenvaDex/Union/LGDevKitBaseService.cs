/*
 * Singleton facade over the dev-kit base features. Its constructor creates the Android
 * implementation, and every method forwards to it, throwing NotImplementedException when no
 * implementation is held. Init checks that an implementation is present but then calls
 * ApmAgent.Init and nothing on the implementation. LGSDKDevKit.Init runs this Init before the
 * real-name Init.
 */
using System;

namespace FenvaDex.Union
{
    public class LGDevKitBaseService : Singeton<LGDevKitBaseService>
    {
        private LGAbsDevKitBase lgAbsDevKitBase;

        public LGDevKitBaseService()
        {
            lgAbsDevKitBase = new LGAndroidDevKitBase();
        }


        public void Init()
        {
            if (lgAbsDevKitBase != null)
            {
                ApmAgent.Init();
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// The verdict is not returned here; it is passed to verifyResult as one of PASS, REJIECT
        /// or UNKNOW.
        /// </summary>
        public void VerifySensitiveWords(string sensitiveWords, Action<SensitiveWordsEnum> verifyResult)
        {
            if (lgAbsDevKitBase != null)
            {
                lgAbsDevKitBase.VerifySensitiveWords(sensitiveWords, verifyResult);
            }
            else
            {
                throw new NotImplementedException();
            }
        }


        /// <summary>
        /// Methods with the Android_ prefix are forwarded unchanged; the only implementation this
        /// service creates is the Android one.
        /// </summary>
        public void Android_StartBrowser(string url)
        {
            if (lgAbsDevKitBase != null)
            {
                lgAbsDevKitBase.Android_StartBrowser(url);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Only forwards the handler; whether a second registration replaces the first is decided
        /// by the implementation.
        /// </summary>
        public void Android_RegisterDeepLinkInnerCallBack(Action<string> deeplinkFromInnerCallback)
        {
            if (lgAbsDevKitBase != null)
            {
                lgAbsDevKitBase.Android_RegisterDeepLinkInnerCallBack(deeplinkFromInnerCallback);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// The three Open methods take no arguments and return nothing; any result stays inside the
        /// implementation.
        /// </summary>
        public void OpenUserProtocol()
        {
            if (lgAbsDevKitBase != null)
            {
                lgAbsDevKitBase.OpenUserProtocol();
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        public void OpenPrivacyProtocol()
        {
            if (lgAbsDevKitBase != null)
            {
                lgAbsDevKitBase.OpenPrivacyProtocol();
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        public void OpenIdentifyProtocol()
        {
            if (lgAbsDevKitBase != null)
            {
                lgAbsDevKitBase.OpenIdentifyProtocol();
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Disposes the implementation but keeps the reference, so later calls on the singleton
        /// still reach the disposed object.
        /// </summary>
        public void Dispose()
        {
            if (lgAbsDevKitBase != null)
            {
                lgAbsDevKitBase.Dispose();
            }
            else
            {
                throw new NotImplementedException();
            }
        }
    }
}
