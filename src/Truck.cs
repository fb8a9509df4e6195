/*
 * Delivery truck that cycles through idle, ready, go and goback. In go it moves toward targetPos
 * at LineSpeedManager's truck speed, computes its earnings on arrival and turns back. In goback it
 * returns to its start, pays the earnings through TruckGetMoneyCmd and becomes idle. Ready has no
 * branch in Update, so the truck waits there until GoTrans. Ids come from the TransStationObj
 * parent, the BoxStation grandparent and the root LinePathRootObj.
 */
using System;
using Runtime.Modules;
using TMPro;
using UnityEngine;
using DG.Tweening;
using System.Collections.Generic;

public class Truck : MonoBehaviour
{
    public float speed;
    public TruckState truckState;
    /// <summary>
    /// Local start position captured in Start; goback returns here.
    /// </summary>
    Vector2 defaultPos;
    public Transform targetTransform;
    /// <summary>
    /// Carried value set by SetMoney; it drives both the box count and the earnings.
    /// </summary>
    public int money;
    public Transform trail;
    public Transform QicheTuk;
    /// <summary>
    /// Uses the start position's x and targetTransform's local y, so the trip changes only the y
    /// coordinate.
    /// </summary>
    public Vector2 targetPos;
    /// <summary>
    /// Computed when the truck arrives and paid when it gets back.
    /// </summary>
    int curEarnMoney;

    public Transform coins;


    public TextMeshProUGUI priceText;

    [Header("售价浮动框")]
    public RectTransform priceTip;
    public TextMeshProUGUI priceTipText;
    public float FloatTipTime = 0.7f;
    public float FloatTipOffsetY = 0.7f;
    private Vector2 floatTipDefaultPos;

    [Header("箱子")]
    public int BoxNum = 0;
    public List<Transform> boxes;
    public int MaxBoxNum = 6;

    void Start()
    {
        truckState = TruckState.idle;
        defaultPos = transform.localPosition;
        targetPos = new Vector2(defaultPos.x, targetTransform.localPosition.y);
        this.coins.gameObject.SetActive(false);

        this.HideBoxes();
    }

    public bool IsIdle()
    {
        return this.truckState == TruckState.idle;
    }

    void HideBoxes()
    {
        for (int i = 0; i < boxes.Count; i++)
        {
            boxes[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Box count is money divided by the current level's boxCost, capped at MaxBoxNum and raised to
    /// at least 1. With boxCost 100: money 250 gives 2 boxes, money 50 gives 0 raised to 1, and
    /// money 1000 gives 10 capped at 6. Boxes 0 to BoxNum-1 are shown.
    /// </summary>
    public void UpdateBoxes()
    {
        // The BoxStation sits on the grandparent here, not on the parent.
        BoxStation boxStation = transform.parent.parent.GetComponent<BoxStation>();
        int factoryId = boxStation.FactoryId;
        int lineId = boxStation.LineId;
        int lv = Singleton<FactoryModel>.Instance.GetTransStationLv(factoryId, lineId);
        int perBoxMoney = Singleton<TransStationLvTable>.Instance.GetTbInt(lv.ToString(), "boxCost");
        this.BoxNum = Math.Min(this.money / perBoxMoney, MaxBoxNum);
        this.BoxNum = Math.Max(1, this.BoxNum);
        for (int i = 0; i < boxes.Count; i++)
        {
            if (i <= this.BoxNum - 1)
            {
                boxes[i].gameObject.SetActive(true);
            }
            else
            {
                boxes[i].gameObject.SetActive(false);
            }
        }

    }
    void PlayRunAnimation()
    {
        if (this.QicheTuk != null)
        {
            this.QicheTuk.gameObject.GetComponent<QicheTuk>().PlayRun();
        }
    }

    void PlayIdleAnimation()
    {
        if (this.QicheTuk != null)
        {
            this.QicheTuk.gameObject.GetComponent<QicheTuk>().PlayIdle();
        }
    }

    void Update()
    {
        if (this.QicheTuk != null)
        {
            int factoryId = transform.parent.GetComponent<TransStationObj>().GetFactoryId();
            int lineId = transform.parent.GetComponent<TransStationObj>().GetLineId();
            this.QicheTuk.gameObject.GetComponent<QicheTuk>().TukSkin = Singleton<LineSpeedManager>.Instance.GetTransSkin(factoryId, lineId);
        }
        if (truckState == TruckState.go)
        {
            PlayRunAnimation();
            transform.localPosition = Vector2.MoveTowards(transform.localPosition,
            targetPos, Singleton<LineSpeedManager>.Instance.GetTruckSpeed() * Time.deltaTime);
            // The Effect child is visible while driving whenever the skill's TransSpeed differs
            // from 1, and is hidden on arrival.
            if (transform.Find("Effect"))
                transform.Find("Effect").gameObject.SetActive(Singleton<SkillManager>.Instance.TransSpeed != 1);
            if (IsReachTargetPos())
            {
                if (transform.Find("Effect"))
                    transform.Find("Effect").gameObject.SetActive(false);
                // LoadMoney switches the state to goback, so arrival is handled once per trip.
                LoadMoney();
            }
        }

        if (truckState == TruckState.goback)
        {
            transform.localPosition = Vector2.MoveTowards(transform.localPosition, defaultPos, Singleton<LineSpeedManager>.Instance.GetTruckSpeed() * Time.deltaTime);
            if (IsReachDefaultPos())
            {
                // The payout starts before the truck returns to idle.
                TakeMoney();
                RefreshTruck();
            }
        }
    }


    void LoadMoney()
    {
        this.coins.gameObject.SetActive(true);
        // Earnings use the transport level at the moment of arrival.
        this.curEarnMoney = CalcMoney(this.money);
        priceText.text = this.curEarnMoney.ToString();
        HideBoxes();
        GoBack();
    }

    /// <summary>
    /// 车是否达到指定点
    /// </summary>
    /// <returns></returns>
    bool IsReachTargetPos()
    {
        // MoveTowards lands exactly on the target, so the 0.01 threshold is always reached.
        if (Vector2.Distance(transform.localPosition, targetPos) < 0.01f)
        {
            return true;
        }
        return false;
    }

    void RefreshTruck()
    {
        PlayIdleAnimation();
        truckState = TruckState.idle;
    }

    void TakeMoney()
    {
        int earnMoney = curEarnMoney;
        // Ids come from the root LinePathRootObj here, unlike the parent lookups used elsewhere.
        LinePathRootObj linePathRootObj = transform.root.GetComponent<LinePathRootObj>();
        int factoryId = linePathRootObj.factoryId;
        int lineId = linePathRootObj.lineId;

        List<int> param = new List<int>();
        param.Add(factoryId);
        param.Add(lineId);
        param.Add(earnMoney);
        // The callback plays the coin sound, clears the coins and floats "+amount". It then
        // records the earnings, sends UserMoneyAdd and signals the task system when the current
        // task type is CarNumber.
        Singleton<CommandManager>.Instance.Execute(new Runtime.Commands.TruckGetMoneyCmd(), param, () =>
        {
            AudioManager.Instance.PlayGetCoinSound();
            priceText.text = "";
            this.coins.gameObject.SetActive(false);
            if (priceTip != null)
            {
                // The start position is saved and restored on completion, so the same tip object
                // can be reused on the next trip.
                floatTipDefaultPos = priceTip.position;
                priceTip.gameObject.SetActive(true);
                priceTipText.text = String.Format("+{0}", earnMoney);
                priceTip.DOMoveY(floatTipDefaultPos.y + FloatTipOffsetY, FloatTipTime, false).OnComplete(delegate ()
                {
                    priceTip.position = floatTipDefaultPos;
                    priceTip.gameObject.SetActive(false);
                    priceTipText.text = "";

                });
            }

            MonoSingleton<UIHelper>.Instance.CurTimeEarnGold = earnMoney;
            Singleton<MsgCenter>.Instance.Send(MsgType.UserMoneyAdd, earnMoney);
            if (Singleton<Runtime.Modules.Task.TaskInterface>.Instance.IsCurTaskType(Runtime.Modules.TaskType.CarNumber))
            {
                Singleton<MsgCenter>.Instance.Send(MsgType.UpgradeStationLvFinished);
            }
            return;
        });
    }

    /// <summary>
    /// Earnings are (money + rise) * (1 + multiple), where multiple counts only if a roll from 0 to
    /// 9999 is at most probability. The result is scaled by LeaderValueMultiPara during the
    /// transport skill. For example, with money 100, rise 20, multiple 1 and probability 3000, a
    /// roll of 5000 gives 120 and a roll of 1000 gives 240.
    /// </summary>
    int CalcMoney(int money)
    {

        int factoryId = transform.parent.GetComponent<TransStationObj>().GetFactoryId();
        int lineId = transform.parent.GetComponent<TransStationObj>().GetLineId();
        //TransStationLvTable
        int transLv = Singleton<FactoryModel>.Instance.GetTransStationLv(factoryId, lineId);
        int rise = Singleton<TransStationLvTable>.Instance.GetTbInt(transLv.ToString(), "rise");
        int probability = Singleton<TransStationLvTable>.Instance.GetTbInt(transLv.ToString(), "probability");
        // Read as an int, so only whole-number multiples come from the table.
        float multiple = Singleton<TransStationLvTable>.Instance.GetTbInt(transLv.ToString(), "multiple");
        int crit = UnityEngine.Random.Range(0, 10000);
        if (crit > probability)
        {
            multiple = 0f;
        }
        float result = (money + rise) * (1 + multiple);
        if (Singleton<SkillManager>.Instance.IsInTransSkill)
        {
            result = result * GlobalConfig.LeaderValueMultiPara;
        }
        // Convert.ToInt32 rounds to the nearest integer, with halves going to the even integer.
        return Convert.ToInt32(result);
    }

    bool IsReachDefaultPos()
    {
        if (Vector2.Distance(transform.localPosition, defaultPos) < 0.01f)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Update has no branch for ready, so the truck stays put until GoTrans.
    /// </summary>
    public void ReadyTrans()
    {
        truckState = TruckState.ready;
    }

    public void GoTrans()
    {
        truckState = TruckState.go;
    }

    public void GoBack()
    {
        truckState = TruckState.goback;
    }

    public void SetMoney(int carryMoney)
    {
        this.money = carryMoney;
    }
}
