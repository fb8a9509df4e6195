/*
 * Privacy settings panel whose buttons open fixed policy pages through the OpenURL component on
 * the same object, and whose user-info button shows the real-name status panel. That status comes
 * from the SDK manager's cached RealNameInfo when present, and otherwise from an SDK query. A
 * failed query shows a message box whose closing repeats the query. Clicking the panel itself
 * closes it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PrivacyPanel : BaseUI, IPointerClickHandler
{
    public Button privacyPolicy;
    public Button userProtocol;
    public Button queryUserInfo;
    public Button thirdSDK;
    public Button systemPermission;
    public Button userInfoSearchList;

    private UniWebView uwv;

    private OpenURL _openURL;

    public PrivacyPanel()
    {
        UIType = EUIType.MessageBox;
    }

    private void Start()
    {
        privacyPolicy.onClick.AddListener(OnPrivacyPolicy);
        userProtocol.onClick.AddListener(OnUserProtocal);
        queryUserInfo.onClick.AddListener(OnQueryUserInfo);
        thirdSDK.onClick.AddListener(OnThirdSDK);
        systemPermission.onClick.AddListener(OnSystemPermission);
        userInfoSearchList.onClick.AddListener(OnUserInfoSearchList);

        uwv = gameObject.GetComponent<UniWebView>();

        // This component must sit on the panel's own object; the link handlers call _openURL
        // without a null check.
        _openURL = gameObject.GetComponent<OpenURL>();
    }

    private void OnUserInfoSearchList()
    {
        string url =
            "https://docs.example/policy/user-info-list.html";
        _openURL.OpenUrl(url);
    }

    private void OnSystemPermission()
    {
        string url =
            "https://docs.example/policy/system-permissions.html";
        _openURL.OpenUrl(url);
    }

    private void OnThirdSDK()
    {
        string url =
            "https://docs.example/policy/third-party-sdk.html";
        _openURL.OpenUrl(url);
    }

    private void OnQueryUserInfo()
    {
        // A cached result skips the SDK call entirely.
        if (Singleton<SDKManager>.Instance.RealNameInfo != null)
        {
            MonoSingleton<UIManager>.Instance.ShowUI<SDKRealNameInfo>("UserInfoQueryPanel", Singleton<SDKManager>.Instance.RealNameInfo);
            return;
        }


        Debug.Log("调用查询接口");
        // On success the panel is shown with whatever RealNameInfo the SDK manager holds at that
        // moment.
        Singleton<SDKManager>.Instance.CheckDeviceRealName(() =>
        {
            MonoSingleton<UIManager>.Instance.ShowUI<SDKRealNameInfo>("UserInfoQueryPanel", Singleton<SDKManager>.Instance.RealNameInfo);
        }, (Errno, ErrMsg) =>
        {
            // Closing this box calls OnQueryUserInfo again, so each failure offers another retry
            // for as long as queries keep failing.
            MessageBoxData data = new MessageBoxData("查询失败, 请重试",
            () => 
            { 
                OnQueryUserInfo(); 
            });
            MonoSingleton<UIManager>.Instance.ShowUI<MessageBoxData>("MessageBoxPanel", data);
        });
    }

    private void OnUserProtocal()
    {
        string url =
            "https://docs.example/policy/user-agreement.html";
        _openURL.OpenUrl(url);
    }

    private void OnPrivacyPolicy()
    {
        string url =
            "https://docs.example/policy/privacy-policy.html";
        _openURL.OpenUrl(url);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        MonoSingleton<UIManager>.Instance.CloseUI("PrivacyPanel");
    }
}
