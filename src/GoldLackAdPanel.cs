/*
 * Fixed panel offering gold for watching an ad when money runs short. OnEnter shows the amount set
 * by UIHelper. The ad button closes the panel, then requests a rewarded video; on reward,
 * GetAdRewardCmd grants it, and RewardInfoPanel shows it.
 */
using System;
using Runtime.Commands;
using Runtime.SDK;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GoldLackAdPanel : BaseUI
{
	public Button showAdBtn;

	public TextMeshProUGUI goldText;

	public Button closeBtn;

	private int gold;

	public GoldLackAdPanel()
	{
		base.UIType = EUIType.Fixed;
	}

	private void Start()
	{
		closeBtn.onClick.AddListener(Close);
		showAdBtn.onClick.AddListener(OnShowAd);
	}

	public override void OnEnter<T>(T param)
	{
		// UIHelper.ShowMoneyLack passes the int reward amount.
		gold = Convert.ToInt32(param);
		goldText.text = gold.ToString();
	}

	private void Close()
	{
		MonoSingleton<UIManager>.Instance.CloseUI("GoldLackAdPanel");
	}

	private void OnShowAd()
	{
		AdParams adParams = default(AdParams);
		adParams.rewardAmount = gold;
		adParams.OnReward = delegate(string rewardName, int rewardCount)
		{
			Singleton<CommandManager>.Instance.Execute(new GetAdRewardCmd(), rewardCount, delegate
			{
				RewardInfoPanelData rewardData = new RewardInfoPanelData(rewardName, rewardCount);
				MonoSingleton<UIManager>.Instance.ShowUI("RewardInfoPanel", rewardData);
			});
		};
		// Closing first is harmless: the reward callback uses no panel state.
		Close();
		Singleton<AdManager>.Instance.ShowRewardVideoAd(adParams);
	}

	private void Update()
	{
	}
}
