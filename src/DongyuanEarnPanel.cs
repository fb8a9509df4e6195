/*
 * Fixed panel showing the gold earned during a skill run. The close button hides it. The double
 * button hides it and requests a rewarded video for the same amount; on reward, GetAdRewardCmd
 * grants the reward count, and its callback shows RewardInfoPanel.
 */
using System;
using Runtime.Commands;
using Runtime.SDK;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DongyuanEarnPanel : BaseUI
{
	public Button button;

	public TextMeshProUGUI contentText;

	public Button doubleButton;

	private int gold;

	public DongyuanEarnPanel()
	{
		base.UIType = EUIType.Fixed;
	}

	private void Start()
	{
		button.onClick.AddListener(CloseMe);
		doubleButton.onClick.AddListener(OnDoubleReward);
	}

	/// <summary>
	/// The reward callback uses only its own arguments and singletons, so it still works after this
	/// panel closes.
	/// </summary>
	private void OnDoubleReward()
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
		CloseMe();
		Singleton<AdManager>.Instance.ShowRewardVideoAd(adParams);
	}

	private void CloseMe()
	{
		MonoSingleton<UIManager>.Instance.CloseUI("DongyuanEarnPanel");
	}

	public override void OnEnter<T>(T earnGold)
	{
		// GlobalSkillUI passes an int; a value Convert cannot turn into an Int32 throws here.
		gold = Convert.ToInt32(earnGold);
		contentText.text = gold.ToString();
	}

	/// <summary>
	/// Logs both inputs; string.Format throws if the template refers to any index above 0.
	/// </summary>
	public string FormatString(string template, string value)
	{
		Debug.Log(template);
		Debug.Log(value);
		return string.Format(template, value);
	}

	private void OnClickCloseBtn()
	{
		MonoSingleton<UIManager>.Instance.CloseUI("DongyuanEarnPanel");
	}
}
