/*
 * Transport station for one line. The transport level from FactoryModel decides how many of the
 * preset trucks and workers are active, and the TransLvUp message reapplies those counts. Each
 * frame, while the station holds money, it pairs the first idle active truck with an idle active
 * worker. The worker is sent to take product and the truck is marked ready. Factory and line ids
 * come from the BoxStation on the parent transform, so this object must sit directly under one.
 */
using Runtime.Commands;
using Runtime.Modules;
using Runtime.Modules.Task;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TransStationObj : MonoBehaviour
{
    /// <summary>
    /// Preset workers; the first tuknum of them are active at the current level.
    /// </summary>
    public List<Worker> workerList;
    public List<Truck> truckList;
    /// <summary>
    /// Rebuilt on every TransLvUp and used by Update to find idle trucks.
    /// </summary>
    public List<Truck> activateTruckList;
    public List<Worker> activateWorkerList;
    Truck idleTruck;
    Worker idleWorker;


    [Header("UI")]
    public Transform lvupObj;

    public Text lvText;
    public Text moneyCostText;
    public Button lvButton;




    /// <summary>
    /// The handler is called once right after registering, so the current level takes effect
    /// without waiting for a message.
    /// </summary>
    void Start()
    {

        Singleton<MsgCenter>.Instance.Register(MsgType.TransLvUp, OnTransLvUp);
        OnTransLvUp();
        lvButton.onClick.AddListener(OnClickLv);
        SetTextContent();
    }

    int GetLv()
    {
        return Singleton<FactoryModel>.Instance.GetTransStationLv(GetFactoryId(), GetLineId());
    }

    // 等级和升级消耗, 满级显示"等级已满"
    void SetTextContent()
    {
        int lv = GetLv();
        lvText.text = lv.ToString();
        // The maximum level equals the row count of the level table. At that level the max-level
        // text is shown instead of a next-level cost.
        bool isMax = lv >= Singleton<TransStationLvTable>.Instance.GetTB().Count;
        moneyCostText.text = isMax ? "等级已满" : Singleton<TransStationLvTable>.Instance.GetTbInt(lv.ToString(), "lvUpCost").ToString();
    }

    void OnClickLv()
    {
        int lv = GetLv();
        // Same maximum-level rule as SetTextContent; the cost checked is the lvUpCost on the
        // current level's row.
        if (lv >= Singleton<TransStationLvTable>.Instance.GetTB().Count)
            return;
        if (Singleton<UserModel>.Instance.GetMoney() < Singleton<TransStationLvTable>.Instance.GetTbInt(lv.ToString(), "lvUpCost"))
        {
            AudioManager.Instance.PlayCoinLackSound();
            MonoSingleton<UIHelper>.Instance.ShowMoneyLack(GetFactoryId(), GetLineId());
            return;
        }
        // The command receives the factory id first and the line id second.
        List<int> param = new List<int> { GetFactoryId(), GetLineId() };
        Singleton<CommandManager>.Instance.Execute(new UpgradeTransStationCmd(), param, () =>
        {
            // lvupObj是升级特效的模板
            GameObject effect = Instantiate(lvupObj.gameObject, lvupObj.position, Quaternion.identity);
            effect.SetActive(true);
            effect.GetComponent<LvUpEffect>().Play();
            // The level text and cost are refreshed only after the command has completed.
            SetTextContent();
            // The task system is notified only when the current task is one of these two
            // station-level types.
            if (Singleton<TaskInterface>.Instance.IsCurTaskType(TaskType.StationLvUp) ||
                Singleton<TaskInterface>.Instance.IsCurTaskType(TaskType.TSLV))
            {
                Singleton<MsgCenter>.Instance.Send(MsgType.UpgradeStationLvFinished);
            }
        });
    }

    void OnTransLvUp()
    {
        //激活卡车
        SetTrucksActive();
        //激活工人
        SetTuksActive();
    }

    /// <summary>
    /// For example, tuknum 2 with four workers activates indices 0 and 1, deactivates 2 and 3, and
    /// leaves those two in activateWorkerList. A tuknum above the list size activates all of them.
    /// </summary>
    void SetTuksActive()
    {
        int tuknum = GetActivateTukNum();
        activateWorkerList = new List<Worker>();
        for (int i = 0; i < workerList.Count; i++)
        {
            if (i < tuknum)
            {
                this.workerList[i].gameObject.SetActive(true);
                this.activateWorkerList.Add(this.workerList[i]);
            }
            else
            {
                this.workerList[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Same pattern as SetTuksActive, driven by the level's carNum column.
    /// </summary>
    void SetTrucksActive()
    {
        int truckNum = GetActivateTruckNum();
        activateTruckList = new List<Truck>();
        for (int i = 0; i < truckList.Count; i++)
        {
            if (i < truckNum)
            {
                this.truckList[i].gameObject.SetActive(true);
                this.activateTruckList.Add(this.truckList[i]);
            }
            else
            {
                this.truckList[i].gameObject.SetActive(false);
            }
        }
    }
    public int GetActivateTukNum()
    {
        BoxStation boxStation = this.transform.parent.GetComponent<BoxStation>();
        int factoryId = boxStation.FactoryId;
        int lineId = boxStation.LineId;
        int lv = Singleton<FactoryModel>.Instance.GetTransStationLv(factoryId, lineId);
        return Singleton<TransStationLvTable>.Instance.GetTbInt(lv.ToString(), "tuknum");
    }

    public int GetActivateTruckNum()
    {
        BoxStation boxStation = this.transform.parent.GetComponent<BoxStation>();
        int factoryId = boxStation.FactoryId;
        int lineId = boxStation.LineId;
        int lv = Singleton<FactoryModel>.Instance.GetTransStationLv(factoryId, lineId);
        // Prefixing with "" builds the same key as lv.ToString().
        return Singleton<TransStationLvTable>.Instance.GetTbInt("" + lv, "carNum");
    }


    public int GetFactoryId()
    {
        return this.transform.parent.GetComponent<BoxStation>().FactoryId;
    }

    public int GetLineId()
    {
        return this.transform.parent.GetComponent<BoxStation>().LineId;
    }
    // Update is called once per frame
    void Update()
    {

        BoxStation boxStation = this.transform.parent.GetComponent<BoxStation>();
        int factoryId = boxStation.FactoryId;
        int lineId = boxStation.LineId;

        foreach (Worker wk in this.workerList)
        {
            // The skin from LineSpeedManager is copied onto every worker, active or not.
            wk.TukSkin = Singleton<LineSpeedManager>.Instance.GetTransSkin(factoryId, lineId);
        }


        // While the station holds no money, no truck or worker is dispatched.
        if (Singleton<FactoryModel>.Instance.GetTransStationMoney(factoryId, lineId) == 0)
            return;

        idleTruck = null;
        // The first idle truck in list order is taken.
        for (int i = 0; i < activateTruckList.Count; i++)
        {
            if (activateTruckList[i].IsIdle())
            {

                idleTruck = activateTruckList[i];
                break;
            }
        }
        if (!idleTruck)
        {
            return;
        }
        idleWorker = null;
        // The loop does not stop at the first match, so the last idle worker in list order is
        // chosen.
        foreach (Worker wk in activateWorkerList)
        {
            if (wk.IsIdle())
            {
                idleWorker = wk;
            }
        }

        if (!idleWorker)
        {
            return;
        }
        // Marking the truck ready takes it out of the idle state, so later frames do not pair it
        // again.
        idleWorker.GoToTakeProduct();
        idleWorker.SetTargetTruck(idleTruck);
        idleTruck.ReadyTrans();
    }

    private void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.CompareTag("Product"))
        {
        }
    }

    // 打包
    void Packing()
    {

    }

    void Trans()
    {

    }


    void Returning()
    {

    }


    void AddMoney()
    {

    }

}
