/*
 * Fixed-type UI panel that plays a cheer and shows the reward amount when it is opened with a
 * RewardInfoPanelData. Any click inside the panel closes it through the UI manager under the name
 * "RewardInfoPanel".
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RewardInfoPanelData
{
    public string name;
    public int amount;
    public RewardInfoPanelData(string name ,int amount)
    {
        this.name = name;
        this.amount = amount;
    }
}

public class RewardInfoPanel : BaseUI , IPointerClickHandler
{
    public TextMeshProUGUI goldText;
    public RewardInfoPanel()
    {
        UIType = EUIType.Fixed;
    }

    public override void OnEnter<T>(T param)
    {
        AudioManager.Instance.PlayCheer();
        // The parameter is cast with "as", and only amount is displayed; name is not used here.
        RewardInfoPanelData rewardInfoPanelData = param as RewardInfoPanelData;
        goldText.text = rewardInfoPanelData.amount.ToString();
    }


    public void OnPointerClick(PointerEventData eventData)
    {
        MonoSingleton<UIManager>.Instance.CloseUI("RewardInfoPanel");
    }
}
