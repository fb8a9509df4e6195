/*
 * Picks the response when the player cannot pay. An ad offer shows only if the main task is past
 * the unlock id, the money is below the line's cheapest station upgrade, and the ad-gold cooldown
 * is over. Otherwise a fixed text tip shows. Opening the offer starts a new cooldown.
 */
using System;
using Runtime.Modules;
using UnityEngine;

public class UIHelper : MonoSingleton<UIHelper>
{
	/// <summary>
	/// Scales the ad reward below.
	/// </summary>
	public int CurTimeEarnGold;

	[SerializeField]
	private int CountDownTime;

	public bool CanShowSendMoneyAd = true;

	public bool CheckMoneyLackAdCondition(int factoryId, int lineId)
	{
		// The task id must be strictly above the unlock id.
		if (Singleton<TaskModel>.Instance.GetCurTaskId() <= GlobalConfig.AdGoldUnlockMainTaskId)
		{
			return false;
		}
		int minStationUpgradeCost = Singleton<FactoryModel>.Instance.GetMinStationUpgradeCost(factoryId, lineId);
		int money = Singleton<UserModel>.Instance.GetMoney();
		// Money equal to the cost counts as enough.
		if (money >= minStationUpgradeCost)
		{
			return false;
		}
		return true;
	}

	private void ShowNormalMoneyLack()
	{
		TipPanel.Show("老大，金币不够啊。。。");
	}

	public void ShowMoneyLack(int factoryId = 1001, int lineId = 1001)
	{
		if (!CheckMoneyLackAdCondition(factoryId, lineId))
		{
			ShowNormalMoneyLack();
			return;
		}
		CountDownTime = Singleton<CDModel>.Instance.GetAdGoldCdResidueSecond();
		if (CountDownTime <= 0)
		{
			// Worked: base 100, CurTimeEarnGold 20 and multiplier 5 give 100 + 20 × 5 = 200.
			int rewardGold = GlobalConfig.AdGoldBase + CurTimeEarnGold * GlobalConfig.AdGoldMulti;
			MonoSingleton<UIManager>.Instance.ShowUI<int>("GoldLackAdPanel", rewardGold);
			// The cooldown starts when the offer opens, whether or not the ad is watched.
			RecordCD();
		}
		else
		{
			ShowNormalMoneyLack();
		}
	}

	private void RecordCD()
	{
		Singleton<CDModel>.Instance.RecordAdGoldCd();
	}
}
