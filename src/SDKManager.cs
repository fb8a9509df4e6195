using System;
using FenvaDex.Union;
using static FenvaDex.Union.LGSDKDevKit;
using Runtime.SDK;

public class SDKRealNameInfo
{
    public bool isRealName;
    public bool isAdult;

    public SDKRealNameInfo(bool isRealName, bool isAdult)
    {
        this.isAdult = isAdult;
        this.isRealName = isRealName;
    }
}

public class SDKManager : Singleton<SDKManager>
{
    private SDKInitSucessInfo _sucessInfo;
    private SDKRealNameInfo _realNameInfo;
    private Action _initSuccessCallback;
    private Action<int, string> _failCcallback;
    public SDKInitSucessInfo InitSucessInfo
    {
        get { return _sucessInfo; }
    }

    public SDKRealNameInfo RealNameInfo
    {
        get { return _realNameInfo; }
    }

    public string initInfoStr;

    public void InitSDK(Action successCallback, Action<int, string> failCallback)
    {
        _initSuccessCallback = successCallback;
        _failCcallback = failCallback;

        Log.D("CurrentSdkVersion : " + LGSDKInfo.CurrentSdkVersion);

        HandleAndroid();
        HandleRealName();
        HandleAntiAddiction();
        LGSDKDevKit.Init();
        LGSDKCore.Init(
            lgInitSuccessInfo =>
            {
                Log.D("deviceID = " + lgInitSuccessInfo.DeviceID + "--installID =  " + lgInitSuccessInfo.InstallID +
                      "--ssID = " + lgInitSuccessInfo.SsID + "--userUniqueID=" + lgInitSuccessInfo.UserUniqueID);
                initInfoStr = "deviceID = " + lgInitSuccessInfo.DeviceID + "--installID =  " +
                          lgInitSuccessInfo.InstallID + "--ssID = " + lgInitSuccessInfo.SsID + "--userUniqueID=" +
                          lgInitSuccessInfo.UserUniqueID;
                _sucessInfo = new SDKInitSucessInfo();
                _sucessInfo.DeviceID = lgInitSuccessInfo.DeviceID;
                _sucessInfo.InstallID = lgInitSuccessInfo.InstallID;
                _sucessInfo.SsID = lgInitSuccessInfo.SsID;
                _sucessInfo.UserUniqueID = lgInitSuccessInfo.UserUniqueID;

                CheckDeviceRealName(() =>
                {
                    if (RealNameInfo.isRealName)
                    {
                        _initSuccessCallback?.Invoke();
                    }
                    
                    AdManager.Instance.LoadRewardVideoAd();
                },
                    (Errno, ErrMsg) =>
                {
                    _failCcallback?.Invoke(Errno, ErrMsg);
                }
                );
                
                
            }, (errorCode, errorMessage) =>
            {
                Log.D($"Init Fail errCode = {errorCode}, errMessage = {errorMessage}");
                failCallback.Invoke(errorCode,errorMessage);
            }
            
       );
    }


    private void HandleAndroid()
    {
#if UNITY_ANDROID && !UNITY_EDITOR
        DevKitBaseService.Android_RegisterDeepLinkInnerCallBack(message =>
        {
            Log.D("收到H5消息" + message);
        });
#endif
        
        Singeton<LGAppLogService>.Instance.Android_registerAbConfigGetListener((changed, abConfig) =>
        {
            Log.D("abConfig --- " + abConfig);
            Log.D($"AndroidAbTestFinishCallBack--- changed : {changed} \n abConfig : {abConfig}");

            // 最新的ab配置生效后就可以获取
            UnityEngine.Debug.Log("AbConfig:" + LGSDKCore.AppLogService.GetAbConfig("key", "defaultValue"));
        });
    }


    private void HandleRealName()
    {
        LGAbsRealName.GlobalRealNameFailCallback = (error, errMsg) =>
        {
            UnityEngine.Debug.Log("RealNameVerified OnFail:" + error + ",errMsg:" + errMsg);
        };
        LGAbsRealName.GlobalRealNameSuccessCallback = isAdult =>
        {
            UnityEngine.Debug.Log("RealNameVerified onSuc isAdult:" + isAdult);
            _initSuccessCallback?.Invoke();
        };
    }

    private void HandleAntiAddiction()
    {
        LGAbsRealName.GlobalAntiAddictionCallback = result =>
        {
            Log.D($"TriggerAntiAddiction 是否已经自动弹窗：{result.AutoPopup}" + $"-- CanPlayTime : {result.CanPlayTime}");

            if (result.AutoPopup)
            {
                UnityEngine.Debug.Log("防沉迷弹窗已自动弹出，游戏可关闭应用");
                //游戏可以自身业务中进行强关处理
                UnityEngine.Application.Quit();
            }
        };
    }

    public void CheckDeviceRealName(Action onSuccess, Action<int, string> onFail)
    {
        RealNameService.CheckDeviceRealName(
            (isRealNameVerified, isAdult) =>
            {
                UnityEngine.Debug.Log("get device Verified onSuc isRealNameVerified:" + isRealNameVerified +
                                      "---isAdult:" + isAdult);
               
                _realNameInfo = new SDKRealNameInfo(isRealNameVerified, isAdult);
                onSuccess.Invoke();
               
            },
        (Errno, ErrMsg) =>
        {
                UnityEngine.Debug.Log("get device Verified info OnFail:" + Errno + ",errMsg:" + ErrMsg);
                onFail.Invoke(Errno, ErrMsg);
                
    });
}

}
