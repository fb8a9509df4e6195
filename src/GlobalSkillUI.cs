/*
 * Runs a timed global skill. A click starts it once: effect on, sound, SkillBegin sent, bar full.
 * Update drains the bar, and at empty it sends SkillEnd, shows DongyuanEarnPanel with the money
 * tallied from EarnMoney messages, and hides the button. RunCD then brings the button back after
 * skillCDTime.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class GlobalSkillUI : MonoBehaviour
{
	public Button skillButton;

	public Image timeBar;

	public RectTransform Effect;

	public float skillCDTime;

	/// <summary>
	/// Guards UseSkill so a running skill cannot restart.
	/// </summary>
	private bool StartSkill;

	/// <summary>
	/// Zeroed at each start, so the panel reports only money earned since then.
	/// </summary>
	private int skillMoneyEarn;

	private void Start()
	{
		skillButton.onClick.AddListener(OnClickButton);
		Singleton<MsgCenter>.Instance.Register<int>(MsgType.EarnMoney, OnMoneyAdd);
	}

	private void OnMoneyAdd(int money)
	{
		skillMoneyEarn += money;
	}

	private void OnClickButton()
	{
		UseSkill();
	}

	private IEnumerator RunCD()
	{
		yield return new WaitForSeconds(skillCDTime);
		skillButton.gameObject.SetActive(true);
		timeBar.fillAmount = 1f;
	}

	private void UseSkill()
	{
		if (!StartSkill)
		{
			skillMoneyEarn = 0;
			Effect.gameObject.SetActive(true);
			AudioManager.Instance.PlaySkillSound();
			Singleton<MsgCenter>.Instance.Send(MsgType.SkillBegin);
			timeBar.fillAmount = 1f;
			StartSkill = true;
		}
	}

	private void Update()
	{
		if (!StartSkill)
		{
			return;
		}
		// Drains 0.05 per second, so a full bar lasts 20 s; Image clamps fillAmount to 0, so the
		// equality test is reached.
		timeBar.fillAmount -= 0.05f * Time.deltaTime;
		if (timeBar.fillAmount == 0f)
		{
			StartSkill = false;
			Effect.gameObject.SetActive(false);
			Singleton<MsgCenter>.Instance.Send(MsgType.SkillEnd);
			MonoSingleton<UIManager>.Instance.ShowUI("DongyuanEarnPanel", skillMoneyEarn);
			skillButton.gameObject.SetActive(false);
			StartCoroutine(RunCD());
		}
	}
}
