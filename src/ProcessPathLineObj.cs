/*
 * Drives one process station on a production line. It picks between an unlock button and a
 * level-up button from the stored level, and stacks extra station blocks as the level table raises
 * the "tuknum" count. It also keeps the level-up button's level and cost current every frame. Init
 * must run first, because the level lookups, the cost lookups and the block prefab path all depend
 * on factoryId, lineId and processId. Clicks go to UnlockProcessCmd or UpgradeProcessStationCmd
 * through the command manager, and the UI is refreshed inside their completion callbacks.
 */
using DG.Tweening;
using Runtime.Commands;
using Runtime.Modules;
using Runtime.Modules.Task;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// 一条非环节路径上具有多个工序解锁按钮和工站升级按钮, 一个自动塞货工人
/// </summary>
public class ProcessPathLineObj : MonoBehaviour
{
    /// <summary>
    /// Last spawned station block. AddStation replaces it with each new block, so the next block is
    /// placed one posOffset below it.
    /// </summary>
    public Transform station;
    /// <summary>
    /// Objects kept under the stack of blocks; each one is pushed down by posOffset whenever a
    /// block is added.
    /// </summary>
    public List<Transform> bottomObjs;
    /// <summary>
    /// Vertical step between stacked blocks, taken in Init from the height of the station sprite.
    /// </summary>
    public float posOffset;

    public int processId;
    public int factoryId;
    public int lineId;

    /// <summary>
    /// Blocks already added. ShowTuk only adds the difference between this and the table's tuknum,
    /// so repeated calls do not create duplicate blocks.
    /// </summary>
    int stationNum = 0;//存储当前工站个数;

    [Header("UI")]
    public ProcessOperationObj processOperationObj;

    StationLvUpButton lvUpButton;
    ProcessUnlockButton unlockButton;


    public GameObject LvUpEffect;
    /// <summary>
    /// Callback run after a successful unlock, set through SetOnClickComplete.
    /// </summary>
    public UnityAction action;

    /// <summary>
    /// SetCost on both buttons calls the money delegate, so the delegates must be set before Init
    /// refreshes any cost.
    /// </summary>
    void Awake()
    {
        lvUpButton = processOperationObj.lvUpButton;
        unlockButton = processOperationObj.unlockButton;
        lvUpButton.SetGetMoney(() =>
        {
           return Singleton<UserModel>.Instance.GetMoney();
        });
        unlockButton.SetGetMoney(() =>
        {
            return Singleton<UserModel>.Instance.GetMoney();
        });
    }

    /// <summary>
    /// Level 0 means locked, and only the unlock button shows, priced from the table's unlockCost.
    /// A level above 0 shows the level-up button and the blocks for that level at once.
    /// </summary>
    public void Init(int factoryId, int lineId, int processId)
    {
        this.factoryId = factoryId;
        this.lineId = lineId;
        this.processId = processId;
        posOffset = station.GetComponent<SpriteRenderer>().size.y;

        if (this.GetLv() == 0)
        {
            unlockButton.gameObject.SetActive(true);
            lvUpButton.gameObject.SetActive(false);
            int cost = Singleton<ProcessStationTable>.Instance.GetTbInt(processId.ToString(), "unlockCost");
            unlockButton.SetCost(cost);

            unlockButton.AddClickListener(OnClickUnLock);
        }
        else
        {
            lvUpButton.gameObject.SetActive(true);
            unlockButton.gameObject.SetActive(false);
            // Called without the upgrade flag, so the first blocks get IsUpdateShow false.
            ShowTuk();//显示工人
            lvUpButton.AddClickListener(OnClickLv);
        }
        // SetUI does nothing for a locked station, because SetTextContent returns at level 0.
        SetUI();
    }

    public void SetOnClickComplete(UnityAction action)
    {
        this.action = action;
    }

    void OnClickUnLock()
    {
        Debug.Log(1123);
        /* 判断前置工序 */
        List<int> preProcessInfo = Singleton<FactoryInterface>.Instance.GetProcessStationPreStation(processId);
        // The lookup returns a pair: index 0 is the prerequisite process id and index 1 is its
        // required level. For example, the pair {3, 5} blocks the unlock until process 3 on this
        // factory line reaches level 5. The tip then shows that process's name and 5.
        int preProcessId = preProcessInfo[0];
        int preProcessLv = preProcessInfo[1];
        if (Singleton<FactoryModel>.Instance.GetProcessStationLv(factoryId, lineId, preProcessId) < preProcessLv)
        {
            string tipText = Singleton<TextMapManager>.Instance.GetText("ProcessStationUnlock");
            string preProcessName = Singleton<ProcessStationTable>.Instance.GetTbStr(preProcessId.ToString(), "name");
            TipPanel.Show(String.Format(tipText, preProcessName, preProcessLv.ToString()));
            return;
        }


        /*  判断金币够不够购买, 该命令模式下使用ShowMoneyLack*/
        int needMoney = Singleton<ProcessStationTable>.Instance.GetTbInt(processId.ToString(), "unlockCost");
        // Money is checked here before the command runs; the same unlockCost is shown on the
        // button.
        if (Singleton<UserModel>.Instance.GetMoney() < needMoney)
        {
            AudioManager.Instance.PlayCoinLackSound();
            MonoSingleton<UIHelper>.Instance.ShowMoneyLack(1001,1001);
            return;
        }

        /*调用Command完成解锁命令*/
        List<int> param = new List<int>();
        param.Add(factoryId);
        param.Add(lineId);
        param.Add(processId);
        /*lambda 表达式解锁成功后隐藏自己，通知下一个工序出现*/
        Singleton<CommandManager>.Instance.Execute(new UnlockProcessCmd(), param, () =>
        {
            unlockButton.gameObject.SetActive(false);
            lvUpButton.gameObject.SetActive(true);
            lvUpButton.AddClickListener(OnClickLv);
            ShowTuk(true);
            SetUI();
            
            action?.Invoke();
        });
    }

    void SetUI()
    {
        if (lvUpButton == null)
            return;
        SetTextContent();
    }

    /*工站等级和消耗*/
    public void SetTextContent()
    {
        // A locked station has no level or upgrade cost to show.
        int lv = GetLv();
        if (lv == 0)
            return;

        lvUpButton.SetLv(lv, GetMaxLv());
        int upgradeCost = Singleton<FactoryInterface>.Instance.CalProcessStationUpgradeCost(processId, lv);
        lvUpButton.SetCost(upgradeCost);
    }

    int GetMaxLv()
    {
        // The maximum level equals the row count of the level table, so a table with 20 rows caps
        // the level at 20.
        return Singleton<ProcessingStationLvTable>.Instance.GetTB().Count;
    }

    int GetLv()
    {
        return Singleton<FactoryModel>.Instance.GetProcessStationLv(factoryId,lineId,processId);
    }

    /// <summary>
    /// Reads the block count for the current level from the "tuknum" column and appends any missing
    /// blocks, each with the next sort-order index. For example, stationNum 2 and tuknum 4 add
    /// blocks with indices 2 and 3, set stationNum to 4 and send RefreshProductionLine once. A
    /// lower tuknum removes nothing.
    /// </summary>
    void ShowTuk(bool isUpgradeShow =false)
    {
        int lv = GetLv();
        unlockButton.gameObject.SetActive(lv == 0);
        int curTukNum = Singleton<ProcessingStationLvTable>.Instance.GetTbInt(lv.ToString(), "tuknum");
        if (stationNum < curTukNum)
        {
            for (int i = 0; i < curTukNum - stationNum; i++)
            {
                AddStation(stationNum + i,isUpgradeShow);
            }
            stationNum = curTukNum;
            Singleton<MsgCenter>.Instance.Send(MsgType.RefreshProductionLine);
        }
    }

    /// <summary>
    /// No money or max-level check is made here, because StationLvUpButton checks both before it
    /// invokes this callback.
    /// </summary>
    void OnClickLv()
    {
        //增加对任务的判断
        List<int> param = new List<int>();
        param.Add(factoryId);
        param.Add(lineId );
        param.Add(processId );

        Singleton<CommandManager>.Instance.Execute(new UpgradeProcessStationCmd(), param , () =>
        {
            /*点击升级时更新按钮金额*/
            SetTextContent();
            AddLvUpEffect();
            ShowTuk(true);
            // The task system is told about the upgrade only when the current task is one of these
            // two station-level types.
            if (Singleton<TaskInterface>.Instance.IsCurTaskType(TaskType.StationLvUp) 
            || Singleton<TaskInterface>.Instance.IsCurTaskType(TaskType.PrSLV))
            {
                Singleton<MsgCenter>.Instance.Send(MsgType.UpgradeStationLvFinished);
            }
        });
    }

    /// <summary>
    /// Path transforms passed to each new ProcessBlock. They must be assigned before any block is
    /// added.
    /// </summary>
    public List<Transform> LinePathObjs { get; set; }

    void AddLvUpEffect()
    {
        GameObject effect = Instantiate(LvUpEffect, lvUpButton.gameObject.transform.position, Quaternion.identity);
        LvUpEffect script = effect.GetComponent<LvUpEffect>();
        script.Play();
    }

    void AddStation(int sortOrderIndex = 0,bool isUpgradeShow=false)
    {
        // The prefab is loaded as "Prefabs/Blocks/ProcessBlock_" plus processId. It is placed one
        // posOffset below the current last block and given the same parent.
        GameObject newStation = Instantiate((GameObject)Resources.Load("Prefabs/Blocks/ProcessBlock_"+processId,typeof(GameObject)) , 
            new Vector2(station.position.x, station.position.y - posOffset), Quaternion.identity);
        newStation.transform.parent = station.parent;
        ProcessBlock script = newStation.GetComponent<ProcessBlock>();
        script.Init(factoryId , lineId , processId, LinePathObjs, transform);
        script.IsUpdateShow = isUpgradeShow;
        script.SetSortingOrder(sortOrderIndex);
        // The new block becomes the reference point for the next AddStation.
        station = newStation.transform;

        for (int i = 0; i < bottomObjs.Count; i++)
        {
            bottomObjs[i].position = new Vector2(bottomObjs[i].position.x, bottomObjs[i].position.y - posOffset);
        }
    }

    /// <summary>
    /// Once Init has set factoryId and the station is unlocked, the level and cost are pushed to
    /// the button every frame. This lets the button follow upgrades and money changes made
    /// elsewhere.
    /// </summary>
    void Update()
    {
        if (factoryId == 0) return;

        int lv = Singleton<FactoryModel>.Instance.GetProcessStationLv(factoryId, lineId, processId);
        if (lv == 0)
            return;

        int upgradeCost = Singleton<FactoryInterface>.Instance.CalProcessStationUpgradeCost(processId, lv);
        lvUpButton.SetLv(lv, GetMaxLv());
        lvUpButton.SetCost(upgradeCost);
    }
}
