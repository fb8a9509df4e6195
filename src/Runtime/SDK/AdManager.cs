/*
 * Manages one rewarded video ad object from the ad SDK at a time. LoadRewardVideoAd releases any
 * old object, creates a new one, binds the load, error and cache callbacks, and requests an ad
 * using the stored AdParams. A successful load then binds the interaction callbacks. Rewards are
 * paid through the OnReward delegate of the stored AdParams, both from ShowRewardVideoAd and from
 * a verified reward callback, and closing an ad releases it and starts the next load. The
 * isLoadingAd flag blocks a second load until the current one errors, loads or caches.
 */
using FenvaDex.Union;
using FenvadexSDK.Ad.Runtime.Scripts;

namespace Runtime.SDK
{
    /// <summary>
    /// 广告管理器
    /// </summary>
    public class AdManager : Singleton<AdManager>
    {
        private const string TAG = "-RewardVideoAd-";
        public const string LG_MediationAdTAG = "LG_Mediation_Ad : ";
        private LGAbsRewardVideoAd _lgAbsRewardVideoAd;
        private bool isLoadingAd; // 正在加载中
        private bool isLoadFinish; // 广告已加载完成
        private bool isCachFinish; // 视频缓存已完成
        /// <summary>
        /// Set by ShowRewardVideoAd and read both when building load requests and when paying
        /// rewards, so it must hold values before LoadRewardVideoAd runs.
        /// </summary>
        private AdParams _adParams;

        /// <summary>
        /// 打印信息到广告SDK
        /// </summary>
        /// <param name="msg"></param>
        private void PrintD(string msg)
        {
            Log.D(LG_MediationAdTAG + TAG + msg);
        }

        /// <summary>
        /// 激励视频广告 加载失败 回调
        /// </summary>
        private void Bind_OnLoadError()
        {
            // Assigning replaces any earlier handler instead of adding one, and the ad object is
            // released on error so the next load starts from a new object.
            _lgAbsRewardVideoAd.OnLoadError = (code, message) =>
            {
                UnityEngine.Debug.Log("加载失败");
                isLoadingAd = false;
                string logMsg = "OnRewardVideoAdError-- code : " + code + "--message : " + message;
                PrintD(logMsg);
                ReleaseAdObject();
            };
        }

        /// <summary>
        /// 激励视频广告 加载完成 回调
        /// </summary>
        private void Bind_OnRewardAdLoaded()
        {
            _lgAbsRewardVideoAd.OnRewardAdLoaded = () =>
            {
                isLoadingAd = false;
                isLoadFinish = true;
                // A new load clears the cache flag, and the cached callback sets it again later.
                isCachFinish = false;
                PrintD("OnRewardVideoAdLoad");
                UnityEngine.Debug.Log("加载成功");
                //加载完成,可以开始监听广告点击交互行为
                RegisterRewardVideoAdInteractionListener();
            };
        }

        /// <summary>
        /// 激励视频广告 缓存 回调
        /// </summary>
        /// <param name="autoShow">是否展示广告</param>
        private void Bind_OnRewardAdCached(bool autoShow = false)
        {
            _lgAbsRewardVideoAd.OnRewardAdCached = () =>
            {
                isLoadingAd = false;
                isCachFinish = true;
                PrintD("OnRewardVideoAdCached");
                UnityEngine.Debug.Log("缓存成功");
                // autoShow is captured when the callback is bound, so it reflects the value passed
                // to that particular LoadRewardVideoAd call.
                if (autoShow)
                {
                    ShowRewardVideoAd(_adParams);
                }
            };
        }

        /// <summary>
        /// 加载激励视频广告
        /// </summary>
        public void LoadRewardVideoAd(bool autoShow = false)
        {
            // If a load is already running, this call returns without changing autoShow or the
            // current object.
            if (isLoadingAd)
            {
                UnityEngine.Debug.Log("正在加载中...");
                return;
            }
            
            UnityEngine.Debug.Log("加载广告");

            // Each load releases the previous ad object and creates a new one. The callbacks bound
            // below belong to this instance only.
            ReleaseAdObject();
            _lgAbsRewardVideoAd = LGSDKAd.MediationAdService.CreateRewardVideoAd();
            Bind_OnLoadError();
            Bind_OnRewardAdLoaded();
            Bind_OnRewardAdCached(autoShow);
            
            //加载模板广告
            LGRewardVideoAdRequestParams lgRewardVideoAdRequestParams = new LGRewardVideoAdRequestParams();
            string android_admob_AdId = "947640169";
            lgRewardVideoAdRequestParams.android_AdId = android_admob_AdId;
            lgRewardVideoAdRequestParams.videoPlayOrientation = 2;
            lgRewardVideoAdRequestParams.isExpressAd = false;
            lgRewardVideoAdRequestParams.userID = SDKManager.Instance.InitSucessInfo.UserUniqueID;
            lgRewardVideoAdRequestParams.rewardName = _adParams.rewardName;
            lgRewardVideoAdRequestParams.rewardAmount = _adParams.rewardAmount;
            lgRewardVideoAdRequestParams.mediaExtra = _adParams.mediaExtra;
            _lgAbsRewardVideoAd.LoadRewardAd(lgRewardVideoAdRequestParams);
            // The error, loaded and cached callbacks each clear this flag again.
            isLoadingAd = true;
        }
        
        
        public void ShowRewardVideoAd(AdParams adParams)
        {
            _adParams = adParams;
            // The reward is invoked directly with the stored name and amount, and the
            // null-conditional skips the call when no handler is set.
            _adParams.OnReward?.Invoke(_adParams.rewardName, _adParams.rewardAmount);
        }

        /// <summary>
        /// 注册监听
        /// </summary>
        private void RegisterRewardVideoAdInteractionListener()
        {
            // If the object was released before this runs, nothing is bound and only a log line is
            // written.
            if (_lgAbsRewardVideoAd == null)
            {
                PrintD("RegisterRewardVideoAdInteractionListener Error : _lgAbsRewardVideoAd is null");
                return;
            }

            // 广告展示
            _lgAbsRewardVideoAd.OnAdShow_Interaction = OnRewardedAdShow;
            // 广告关闭
            _lgAbsRewardVideoAd.OnAdClose_Interaction = OnRewardedAdClosed;
            // 视频播放错误
            _lgAbsRewardVideoAd.OnVideoError_Interaction = OnVideoError;
            // 广告验证
            _lgAbsRewardVideoAd.OnRewardAdVerify_Interaction = OnRewardVerify;
            // 广告点击事件
            _lgAbsRewardVideoAd.OnAdClick_Interaction = OnRewardClick;

            #region 安卓相关回调

            // 跳过视频播放时回调此方法(安卓使用)
            _lgAbsRewardVideoAd.Android_OnSkippedVideo_Interaction = Android_OnSkippedVideo;

            // 视频播放完成时回调此方法(安卓使用)
            _lgAbsRewardVideoAd.Android_OnVideoComplete_Interaction = Android_OnVideoComplete;

            #endregion
        }

        /// <summary>
        /// 广告展示的回调
        /// </summary>
        private void OnRewardedAdShow()
        {
            PrintD("onRewardedAdShow");
        }

        /// <summary>
        /// 广告点击的回调
        /// </summary>
        private void OnRewardClick()
        {
            PrintD("onRewardClick");
        }

        /// <summary>
        /// 广告关闭的回调
        /// </summary>
        private void OnRewardedAdClosed()
        {
            PrintD("onRewardedAdClosed");
            // The release happens here and again inside LoadRewardVideoAd; the second one does
            // nothing, because ReleaseAdObject checks for null.
            ReleaseAdObject();
            // Loading right after a close keeps an ad ready for the next request without showing
            // it.
            LoadRewardVideoAd(false);
        }

        /// <summary>
        /// 广告视频播放出错的回调
        /// </summary>
        private void OnVideoError()
        {
            // Playback errors and the Android skip and complete callbacks only log; they neither
            // pay a reward nor release the ad.
            PrintD("onVideoError");
        }

        /// <summary>
        /// 广告播放完成时奖励校验的回调
        /// </summary>
        /// <param name="rewardVerify"></param>
        /// <param name="rewardAmount"></param>
        /// <param name="rewardName"></param>
        private void OnRewardVerify(bool rewardVerify, float rewardAmount, string rewardName)
        {
            string logMsg = SDKManager.Instance.InitSucessInfo.UserUniqueID + ":" + rewardName + "--" + rewardVerify.ToString() + "--Amount = " + rewardAmount;
            PrintD(logMsg);
            // A verified reward uses the stored _adParams values. The name and amount passed in by
            // the SDK are only logged.
            if (rewardVerify)
            {
                _adParams.OnReward?.Invoke(_adParams.rewardName, _adParams.rewardAmount);
            }
        }

        /// <summary>
        /// <para>播放完成时回调此方法(仅限安卓，穿山甲需要)</para>
        /// </summary>
        private void Android_OnVideoComplete()
        {
            PrintD("onVideoComplete");
        }

        /// <summary>
        /// <para>跳过视频播放时回调此方法(仅限安卓，穿山甲需要)</para>
        /// </summary>
        private void Android_OnSkippedVideo()
        {
            PrintD("onSkippedVideo");
        }

        /// <summary>
        /// 释放广告对象
        /// </summary>
        public void ReleaseAdObject()
        {
            // Dispose runs once per object, and the field is then set to null, so a second release
            // does nothing.
            if (_lgAbsRewardVideoAd != null)
            {
                _lgAbsRewardVideoAd.Dispose();
                _lgAbsRewardVideoAd = null;
            }
        }
    }
}
