/*
 * Settings panel: the sound and music buttons flip AudioManager's state and redraw their on/off
 * icon pairs, and a privacy button opens PrivacyPanel. Two ad buttons either open the
 * gold-shortage ad panel or play a rewarded video directly. The device ID from the SDK's init info
 * is shown when present, and a click on the panel closes it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using TMPro;

public class SettingPanel : BaseUI, IPointerClickHandler
{
    public Button privacyBtn;
    public Button soundBtn;
    public Button musicBtn;

    public Button loadAd;
    public Button showAd;

    public Image soundOn;
    public Image soundOff;

    public Image musicOn;
    public Image musicOff;

    public TextMeshProUGUI idText;

    private bool isSoundOn;
    private bool isMusicOn;

    public SettingPanel()
    {
        UIType = EUIType.MessageBox;
    }

    private void Start()
    {
        soundBtn.onClick.AddListener(OnClickSound);
        musicBtn.onClick.AddListener(OnClickMusic);
        privacyBtn.onClick.AddListener(OnPrivacy);

        // Icons are drawn from AudioManager's stored state on open, so they match settings made
        // earlier.
        ShowMusicState();
        ShowSoundState();

        // A null DeviceID gives an empty label rather than the prefix alone.
        if (Singleton<SDKManager>.Instance.InitSucessInfo.DeviceID != null)
            idText.text = "ID :" + Singleton<SDKManager>.Instance.InitSucessInfo.DeviceID;
        else
            idText.text = "";

        loadAd.onClick.AddListener(OnLoadAd);
        showAd.onClick.AddListener(OnShowAd);

    }

    private void OnLoadAd()
    {
        // Opens the ad panel with 100 as its integer parameter.
        MonoSingleton<UIManager>.Instance.ShowUI<int>("GoldLackAdPanel", 100);
    }

    private void OnShowAd()
    {
        Debug.Log("播放广告");
        // The reward handler only reports the reward in a message box, showing the user's unique
        // ID, the reward name and the amount (e.g. "--Amount = 3000"); nothing is granted in this
        // code.
        Runtime.SDK.AdParams adParams = new Runtime.SDK.AdParams()
        {
            userID = Singleton<SDKManager>.Instance.InitSucessInfo.DeviceID,
            rewardName = "铜钱",
            rewardAmount = 3000,
            mediaExtra = "",
            OnReward = (rewardName, rewardAmount) =>
        {
            MessageBoxData data = new MessageBoxData
            (
                Singleton<SDKManager>.Instance.InitSucessInfo.UserUniqueID + ":" + rewardName + "--Amount = " + rewardAmount,
                () =>
                {
                    MonoSingleton<UIManager>.Instance.CloseUI("MessageBoxPanel");
                }
            );

            MonoSingleton<UIManager>.Instance.ShowUI<MessageBoxData>("MessageBoxPanel", data);
        }
        };

        Singleton<Runtime.SDK.AdManager>.Instance.ShowRewardVideoAd(adParams);
    }

    private void OnPrivacy()
    {
        MonoSingleton<UIManager>.Instance.ShowUI("PrivacyPanel", null);
    }

    /// <summary>
    /// Exactly one icon of each on/off pair is active at a time.
    /// </summary>
    void ShowMusicState()
    {
        bool isOn = AudioManager.Instance.IsMusicOn;
        musicOn.gameObject.SetActive(isOn);
        musicOff.gameObject.SetActive(!isOn);
    }

    void ShowSoundState()
    {
        bool isOn = AudioManager.Instance.IsSoundOn;
        soundOn.gameObject.SetActive(isOn);
        soundOff.gameObject.SetActive(!isOn);
    }

    private void OnClickMusic()
    {
        // Flips from the manager's current value and then redraws, so repeated clicks alternate
        // between on and off.
        AudioManager.Instance.SetMusicOn(!AudioManager.Instance.IsMusicOn);
        ShowMusicState();
    }

    private void OnClickSound()
    {
        AudioManager.Instance.SetSoundOn(!AudioManager.Instance.IsSoundOn);
        ShowSoundState();
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        MonoSingleton<UIManager>.Instance.CloseUI("SettingPanel");
    }
}
