/*
 * Runs the level-up button for a line's pack stations and keeps their skin in step with that
 * level. FactoryId and LineId are read again from the root's LinePathRootObj on every access.
 * Awake gives the button a money source, and Start hooks up the click and fills in the level and
 * cost. A click runs UpgradePackStationCmd with [factory, line]. Its callback plays the effect,
 * refreshes the text, and sends a task message while a station level task is current.
 */
using System.Collections.Generic;
using Runtime.Commands;
using Runtime.Modules;
using Runtime.Modules.Task;
using Runtime.Tools;
using UnityEngine;

/// <summary>
/// 打包站: the pack stations, storage and trans station of a line sit under it; its box targets
/// lead from the first pack station through the second into the storage. Levels up like the
/// material station.
/// </summary>
public class BoxStation : MonoBehaviour
{
    public int FactoryId => transform.root.GetComponent<LinePathRootObj>().factoryId;
    public int LineId => transform.root.GetComponent<LinePathRootObj>().lineId;
    public Transform targetPos1;
    public Transform targetPos2;
    [Header("UI")]
    public StationLvUpButton lvUpButton;

    public GameObject LvUpEffect;

    private void Awake()
    {
        lvUpButton.SetGetMoney(() => Singleton<UserModel>.Instance.GetMoney());
    }

    void Start()
    {
        lvUpButton.AddClickListener(OnClickLv);
        SetTextContent();
    }

    public void SetTextContent()
    {
        int lv = Singleton<FactoryModel>.Instance.GetBoxStationLv(FactoryId, LineId);
        // The number of rows in the level table serves as the top level.
        lvUpButton.SetLv(lv, Singleton<PackStationLvTable>.Instance.GetTB().Count);
        // The cost is read from the table row keyed by the current level as a string, in the cost
        // column.
        lvUpButton.SetCost(Singleton<PackStationLvTable>.Instance.GetTbInt(lv.ToString(), "cost"));
    }

    private void OnClickLv()
    {
        List<int> ids = new List<int> { FactoryId, LineId };
        Singleton<CommandManager>.Instance.Execute(new UpgradePackStationCmd(), ids, () =>
        {
            GameObject effect = Instantiate(LvUpEffect, lvUpButton.transform.position, Quaternion.identity);
            effect.GetComponent<LvUpEffect>().Play();
            SetTextContent();
            if (Singleton<TaskInterface>.Instance.IsCurTaskType(TaskType.StationLvUp) ||
                Singleton<TaskInterface>.Instance.IsCurTaskType(TaskType.PASLV))
            {
                // This value is NtfTaskProcess in MsgType, so listeners for task progress receive
                // it.
                Singleton<MsgCenter>.Instance.Send(MsgType.UpgradeStationLvFinished);
            }
        });
    }

    void Update()
    {
        // 打包机按等级换皮肤
        string skin = Singleton<LineSpeedManager>.Instance.GetPackSkin(FactoryId, LineId);
        // The skin is set again every frame on both pack machines, so a level change shows with no
        // separate message.
        GetComponentInChildren<PackStation1>().GetComponent<SkeletonAnimationController>().SetSkin(skin);
        GetComponentInChildren<PackStation2>().GetComponent<SkeletonAnimationController>().SetSkin(skin);
    }
}
