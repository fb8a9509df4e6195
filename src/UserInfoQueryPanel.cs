/*
 * Shows the real-name status passed in as an SDKRealNameInfo, together with the application's
 * product name, its version and a fixed channel label; a click anywhere on the panel closes it.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UserInfoQueryPanel : BaseUI, IPointerClickHandler
{
    public TextMeshProUGUI realNameText;
    public TextMeshProUGUI gameNameText;
    public TextMeshProUGUI channelText;
    public TextMeshProUGUI versionText;

    public UserInfoQueryPanel()
    {
        UIType = EUIType.MessageBox;
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    public override void OnEnter<T>(T param)
    {
        // The parameter must be an SDKRealNameInfo; anything else gives null and the next line
        // throws. The status is one of two fixed labels chosen by isRealName.
        var realNameInfoObj = param as SDKRealNameInfo;
        string realNameStatus = realNameInfoObj.isRealName ? "已实名" : "未实名";
        string gameName = Application.productName;
        string channelName = "官网";
        string gameVersion = Application.version;

        realNameText.text = realNameStatus;
        gameNameText.text = gameName;
        channelText.text = channelName;
        versionText.text = gameVersion;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        MonoSingleton<UIManager>.Instance.CloseUI("UserInfoQueryPanel");
    }
}
