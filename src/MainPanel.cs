/*
 * Drives the main HUD: the money display, the settings and screen-switch buttons, and a timed
 * global skill. The skill button appears through OnAddCarTimes once the record model's
 * master-skill use count meets the unlock threshold and today's car-run count reaches its target.
 * Clicking runs UseGlobalSkillCmd, whose callback starts the timed phase. Update then drains the
 * time bar each frame; when it empties, it sends StopGlobalSkill, shows the money earned since the
 * skill began and starts a cooldown coroutine that brings the button back. StartSkill is the
 * shared flag that blocks re-use and refreshes while the phase runs.
 */
using System;
using System.Collections;
using DG.Tweening;
using Runtime.Commands;
using Runtime.Modules;
using Runtime.Modules.Task;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class MainPanel : BaseUI
{
    public Button settingBtn;

    //显示所有部位停止的倒计时
    public TextMeshProUGUI countDownText;

    /// <summary>
    /// Seconds RunCD waits after a skill phase ends before the button is shown again.
    /// </summary>
    public float skillCDTime;

    //玩家点击按钮释放的特效
    public SkeletonGraphicController buttonClickEffect;

    //显示总钱数
    public TextMeshProUGUI moneyText;
    //技能, 点击停止印刷和滚动筒
    public Button skillButton;


    //倒计时条
    public Image timeBar;

    //技能CD特效
    public RectTransform Effect;

    //金币
    public RectTransform coin;

    //收集国印墨章技能时，升起的遮罩
    public Image maskImage;

    //屏幕按钮向左向右滑动
    public Button rightButton;
    public Button leftButton;

    public MainPanel()
    {
        UIType = EUIType.CellPanel;
    }

    private void Start()
    {
        skillButton.onClick.AddListener(OnClickButton);
        Singleton<MsgCenter>.Instance.Register<int>(MsgType.MoneyIncrease, OnMoneyAdd);
        // Money is drawn once here so the text is right before any RefreshMoney message arrives.
        OnChangedMoney();
        Singleton<MsgCenter>.Instance.Register(MsgType.RefreshMoney, OnChangedMoney);

        Singleton<MsgCenter>.Instance.Register(MsgType.AddCarTimes, OnAddCarTimes);
        // The same first draw for the skill button, so its visibility matches saved progress on
        // open.
        OnAddCarTimes();

        settingBtn.onClick.AddListener(OnSetting);

        rightButton.onClick.AddListener(OnClickRightButton);
        leftButton.onClick.AddListener(OnClickLeftButton);

        // The view starts on the left screen, so only the right-moving button is offered; the two
        // handlers below swap the pair.
        leftButton.gameObject.SetActive(false);
        countDownText.gameObject.SetActive(false);

        // The click effect hides itself after each play, so UseSkill must reactivate it before
        // playing it again.
        buttonClickEffect.OnAnimationComplete = _ => { buttonClickEffect.gameObject.SetActive(false); };
    }

    private void OnSetting()
    {
        MonoSingleton<UIManager>.Instance.ShowUI("SettingPanel", null);
    }

    private void OnClickRightButton()
    {
        rightButton.gameObject.SetActive(false);
        leftButton.gameObject.SetActive(true);
        Camera.main.GetComponent<CameraController>().MoveRightScreen();
    }

    private void OnClickLeftButton()
    {
        rightButton.gameObject.SetActive(true);
        leftButton.gameObject.SetActive(false);
        Camera.main.GetComponent<CameraController>().MoveLeftScreen();
    }

    private bool CanUnlockSkill()
    {
        return Singleton<RecordModel>.Instance.MasterSkillUseCount >= GlobalConfig.FeverUnlockRequireLeaderSkillNumb;
    }

    /// <summary>
    /// Decides skill-button visibility after each car run. A locked skill hides the button. A
    /// running phase leaves it alone so the ending in Update controls it. Otherwise the button
    /// shows with a full bar once today's count reaches the need, e.g. shown at 5 of 5 runs and
    /// hidden at 4 of 5.
    /// </summary>
    private void OnAddCarTimes()
    {
        if (!CanUnlockSkill())
        {
            skillButton.gameObject.SetActive(false);
            return;
        }

        if (StartSkill)
        {
            return;
        }

        var needCarRunTimes = Singleton<DailyRecordModel>.Instance.GetNeedCarRunTimes();
        var curProgress = Singleton<DailyRecordModel>.Instance.GetCarRunTimes();
        if (curProgress >= needCarRunTimes)
        {
            skillButton.gameObject.SetActive(true);
            Effect.gameObject.SetActive(true);
            timeBar.fillAmount = 1;
        }
        else
        {
            skillButton.gameObject.SetActive(false);
        }
    }

    private void OnChangedMoney()
    {
        moneyText.text = Singleton<Runtime.Modules.UserModel>.Instance.GetMoney().ToString();
    }

    /// <summary>
    /// Money reported by MoneyIncrease since the last skill start; it is zeroed when a skill begins
    /// and passed to the earnings panel when it ends.
    /// </summary>
    private int skillMoneyEarn = 0;

    private void OnMoneyAdd(int money)
    {
        skillMoneyEarn += money;
    }

    private void OnClickButton()
    {
        UseSkill();
    }

    /// <summary>
    /// Cooldown: after skillCDTime seconds the button returns with a full bar, without rechecking
    /// the car-run count or the unlock condition.
    /// </summary>
    IEnumerator RunCD()
    {
        yield return new WaitForSeconds(skillCDTime);
        skillButton.gameObject.SetActive(true);
        timeBar.fillAmount = 1;
    }

    void UseSkill()
    {
        // A click during a running phase does nothing.
        if (StartSkill) return;

        // All phase setup happens inside the callback passed to the command, not here.
        Singleton<CommandManager>.Instance.Execute(new UseGlobalSkillCmd(), () =>
        {
            skillMoneyEarn = 0;
            Effect.gameObject.SetActive(false);
            buttonClickEffect.gameObject.SetActive(true);
            buttonClickEffect.PlayForce("animation");

            maskImage.gameObject.SetActive(true);

            AudioManager.Instance.PlaySkillSound();
            Singleton<MsgCenter>.Instance.Send(MsgType.UseGlobalSkill);

            //有一个技能达标，到达15次后说话的任务
            if (Singleton<TaskInterface>.Instance.IsCurTaskType(TaskType.FeverNumber))
            {
                Singleton<MsgCenter>.Instance.Send(MsgType.NtfTaskProcess);
            }

            timeBar.fillAmount = 1;
            countDownText.gameObject.SetActive(true);
            // countDownTime only feeds the seconds label; the phase itself ends when the bar
            // empties.
            countDownTime = GlobalConfig.FeverDurationTime;
            StartSkill = true;
        });
    }

    private bool StartSkill = false;
    private float countDownTime = 0;
    /// <summary>
    /// Bar drain per second: from 1 the bar empties after 1 / 0.05 = 20 seconds, whatever
    /// FeverDurationTime is.
    /// </summary>
    private float speed = 0.05f;

    // Update is called once per frame
    private void Update()
    {
        if (StartSkill)
        {
            countDownTime -= Time.deltaTime;
            // Convert.ToInt32 rounds to the nearest integer with halves going to even: 4.6 shows
            // 5s, 2.5 shows 2s.
            var showTime = Convert.ToInt32(countDownTime);
            countDownText.text = showTime.ToString() + "s";
            timeBar.fillAmount -= speed * Time.deltaTime;
            // Unity clamps fillAmount to 0..1, so the repeated subtraction lands on exactly 0 and
            // this test is reached.
            if (timeBar.fillAmount == 0)
            {
                maskImage.gameObject.SetActive(false);
                countDownText.gameObject.SetActive(false);
                StartSkill = false;
                Effect.gameObject.SetActive(false);
                // Listeners learn the skill stopped before the earnings panel opens; the button
                // stays hidden until RunCD finishes.
                Singleton<MsgCenter>.Instance.Send(MsgType.StopGlobalSkill);

                MonoSingleton<UIManager>.Instance.ShowUI<int>("DongyuanEarnPanel", skillMoneyEarn);
                AudioManager.Instance.PlayCheer();
                skillButton.gameObject.SetActive(false);
                
                StartCoroutine(RunCD());
            }
        }
    }
}
