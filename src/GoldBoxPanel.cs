/*
 * Fixed panel for a gold box. OnEnter takes the full ad amount and shows one tenth of it. Take
 * grants that tenth through GetAdRewardCmd, then closes and shows RewardInfoPanel. Take10 requests
 * a rewarded video for the full amount and closes at once; its reward callback grants and shows
 * the result.
 */
using System;
using Runtime.Commands;
using Runtime.SDK;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GoldBoxPanel : BaseUI
{
	public Button takeButton;

	public Button take10Button;

	public TextMeshProUGUI goldText;

	private int gold10;

	private int gold;

	public GoldBoxPanel()
	{
		base.UIType = EUIType.Fixed;
	}

	private void Start()
	{
		takeButton.onClick.AddListener(delegate
		{
			// The close happens inside the command callback, after the grant.
			Singleton<CommandManager>.Instance.Execute(new GetAdRewardCmd(), gold, delegate
			{
				RewardInfoPanelData rewardData = new RewardInfoPanelData("gold", gold);
				MonoSingleton<UIManager>.Instance.CloseUI("GoldBoxPanel");
				MonoSingleton<UIManager>.Instance.ShowUI("RewardInfoPanel", rewardData);
			});
		});
		take10Button.onClick.AddListener(delegate
		{
			AdParams adParams = default(AdParams);
			adParams.rewardAmount = gold10;
			adParams.OnReward = delegate(string rewardName, int rewardCount)
			{
				Singleton<CommandManager>.Instance.Execute(new GetAdRewardCmd(), rewardCount, delegate
				{
					RewardInfoPanelData rewardData = new RewardInfoPanelData(rewardName, rewardCount);
					MonoSingleton<UIManager>.Instance.ShowUI("RewardInfoPanel", rewardData);
				});
			};
			Singleton<AdManager>.Instance.ShowRewardVideoAd(adParams);
			// Closes right after the ad request, not in the reward callback.
			MonoSingleton<UIManager>.Instance.CloseUI("GoldBoxPanel");
		});
	}

	public override void OnEnter<T>(T param)
	{
		gold10 = Convert.ToInt32(param);
		// Convert.ToInt32 rounds half to even: 125 gives 12, 135 gives 14, 1000 gives 100.
		gold = Convert.ToInt32(gold10 / 10f);
		goldText.text = gold.ToString();
	}

	private void Update()
	{
	}
}
