/*
 * A clickable duck that loses health each time the mouse is released over it, and pays out gold
 * when its health reaches zero. Start makes animations loop, copies health, damage and reward from
 * GlobalConfig, and builds a state machine from idle, run and click states. Each click plays the
 * clicked animation and two sounds, sets isClick for the rest of that frame, and lowers health,
 * which stops at zero. At zero the reward command runs. Its callback hides the duck and its bar
 * and floats the reward text, and when that tween ends OnDuckDestroy is invoked and the object is
 * destroyed.
 */
using System;
using System.Collections;
using DG.Tweening;
using Runtime.Commands;
using Runtime.Modules;
using Runtime.Modules.AI.CoinDuck;
using Runtime.Tools;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Action = System.Action;
using Task = System.Threading.Tasks.Task;

public class DuckAI1 : MonoBehaviour
{
    public SkeletonAnimationController skeletonAnimationController;

    private TalsaLix.StateMachine.StateMachine _stateMachine;

    public string animationComplete;
    public PolygonCollider2D polygonCollider2D;

    public bool isClick;
    
    // 鸭子的Hp
    private int DuckHp;

    // 鸭子当前Hp
    private int DuckCurHp;
    
    // 鸭子每次被攻击的量
    private int ClickAttak;
    
    // 鸭子被完全攻击之后的奖励
    private int RewardGold;

    [Header("UI")]
    // UI元素
    public RectTransform BarNode;
    public Image hpBar;
    public RectTransform priceTip;
    public TextMeshProUGUI priceTipText;

    public float FloatTipOffsetY = 0.5f; // 鸭子死后，文字飘到的高度
    public float FloatTipTime = 0.2f; // 文字飘到最高点的时间
    public bool IsCrash; // 鸭子是否碰撞到什么物体了
    public bool IsCrashStay; //鸭子是否碰撞结束
    
    private Vector2 floatTipDefaultPos;

    private UnityAction OnDuckDestroy;
    
    private void Start()
    {
        // 需要循环动画
        skeletonAnimationController.SwitchWithClearTrack = true;
        // Stores the name of the last finished animation in animationComplete, a public field
        // other code can read.
        skeletonAnimationController.OnAnimationComplete= name =>
        {
            animationComplete = name;
        };
        
        // 初始化数据
        InitData();
        
        // 初始化状态机和AI
        InitAI();
    }

    // 碰撞体
    void OnTriggerEnter2D(Collider2D other)
    {
        // Entering a trigger sets IsCrash and clears IsCrashStay. While the overlap lasts, the
        // stay callback sets IsCrashStay again.
        IsCrash = true;
        IsCrashStay = false;
    }
    
    void OnTriggerStay2D(Collider2D other)
    {
        IsCrashStay = true;
    }

    void OnTriggerExit2D(Collider2D other)
    {
        // Leaving the trigger clears both flags.
        IsCrash = false;
        IsCrashStay = false;
    }
    
    private void InitData()
    {
        // Health, damage per click and base reward are read once here, so later changes to
        // GlobalConfig do not reach a duck that already exists.
        DuckHp = GlobalConfig.DuckAIHp;
        DuckCurHp = DuckHp;
        
        ClickAttak = GlobalConfig.DuckAIAttack;

        RewardGold = GlobalConfig.DuckGold;
        
        RefreshHpBar();
    }

    private void RefreshHpBar()
    {
        // Multiplying by 1f forces float division. With integer division, a 100 hp duck at 50 hp
        // would show an empty bar instead of 0.5.
        hpBar.fillAmount = 1f * DuckCurHp / DuckHp;
    }

    // 初始化Ai
    private void InitAI()
    {
        // Expects a StateMachine component on the same GameObject. Without one, GetComponent
        // returns null and the next call throws.
        _stateMachine = GetComponent<TalsaLix.StateMachine.StateMachine>();

        var idleState = new CoinDuckIdleState();
        var clickState = new CoinDuckClickState();
        var runState = new CoinDuckRunState();

        // Transitions are registered before the default state is set. The click state can be
        // entered from any state through the any-transition, and it returns to idle through its
        // own condition.
        _stateMachine.AddTransitionItem(idleState, runState, new CoinDuckRun2IdleCondition());
        _stateMachine.AddTransitionItem(runState, idleState, new CoinDuckRun2IdleCondition());
        _stateMachine.AddTransitionItem(clickState, idleState, new CoinDuckOnClickCondition());
        _stateMachine.AddAnyTransitionItem(clickState, new CoinDuckClickCondition());
        
        
        // 设置初始情况
        _stateMachine.SetDefaultState(idleState);
    }
    
    private void OnMouseUp()
    {
        //挂机鸭子被击杀，不执行
        if (DuckCurHp == 0) return;
        
        skeletonAnimationController.PlayForce("clicked", 0);

        // 鸭子被攻击音乐
        AudioManager.Instance.PlayBehit();
        
        // 鸭子本身的声音
        StartCoroutine(PlayDuckClick());
            
        // isClick is raised here and cleared in LateUpdate, so it reads true only for the rest of
        // this frame.
        isClick = true;
        // Damage is subtracted and then clamped at zero. With 100 hp and 30 damage, clicks leave
        // 70, 40, 10 and then 0 instead of -20, so the equality checks against zero match exactly.
        DuckCurHp -= ClickAttak;
        DuckCurHp = Mathf.Max(0, DuckCurHp);
        RefreshHpBar();

        // GiveReward runs once, because the guard at the top returns on every later click once
        // health is zero.
        if (DuckCurHp == 0)
        {
            GiveReward();
        }
    }

    /// <summary>
    /// Waits 0.2 seconds so the duck's own sound follows the hit sound and the start of the clicked
    /// animation.
    /// </summary>
    private IEnumerator PlayDuckClick()
    {
        // 动画延迟一下
        yield return new WaitForSeconds(0.2f);
        
        // 鸭子本身的声音
        AudioManager.Instance.PlayDuckClick();
    }

    private int CalDuckAIGold()
    {
        // The reward grows with the summed level from FactoryModel. A base of 50 with a total
        // level of 12 gives 62.
        var totalLv = Singleton<FactoryModel>.Instance.GetAllLv();
        Debug.Log(totalLv);
        return RewardGold + totalLv;
    }

    private void GiveReward()
    {
        int rewardGold = CalDuckAIGold();
        // Hiding, the floating tip and the coin sound run in the command's completion callback,
        // not directly after Execute.
        Singleton<CommandManager>.Instance.Execute(new DuckAITakeReward(), rewardGold, () =>
        {
            HideDucks();
            FloatTip(rewardGold);
            
            // 获取金币的音效
            AudioManager.Instance.PlayGetCoinSound();
        });
    }

    private void HideDucks()
    {
        // Only the animation object and the health bar are hidden. The duck's own GameObject stays
        // active until the tween in FloatTip destroys it.
        skeletonAnimationController.gameObject.SetActive(false);
        BarNode.gameObject.SetActive(false);
    }
    
    private void FloatTip(int earnMoney)
    {
        // Without priceTip the duck is hidden but never destroyed, and OnDuckDestroy never fires.
        if (priceTip != null)
        {
            // The start position is saved so the tip can be put back once the tween ends.
            floatTipDefaultPos = priceTip.position;
            priceTip.gameObject.SetActive(true);
            priceTipText.text = $"+{earnMoney}";
            priceTip.DOMoveY(floatTipDefaultPos.y + FloatTipOffsetY, FloatTipTime).OnComplete(() =>
            {
                priceTip.position = floatTipDefaultPos;
                priceTip.gameObject.SetActive(false);
                priceTipText.text = "";
                
                // The callback is invoked before Destroy, so a listener can still reach this
                // object while it runs.
                OnDuckDestroy?.Invoke();
                Destroy(transform.gameObject);
            });
        }
    }

    private void LateUpdate()
    {
        // Clears the click flag at the end of the frame in which it was set.
        if (isClick)
        {
            isClick = false;
        }
    }

    /// <summary>
    /// Only one callback is kept; a second call replaces the first.
    /// </summary>
    public void SetOnDestroy(UnityAction onDuckDestroy)
    {
        OnDuckDestroy = onDuckDestroy;
    }
}
