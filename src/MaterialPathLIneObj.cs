/*
 * Sets up one line's material station and its level-up button. CreateStation must run after
 * LinePathObjs is assigned. It loads the MaterialBlock_ prefab for the line's station id from
 * Resources, places it at the station marker under the same parent, and initialises it with this
 * object as its path anchor. It then wires the button and fills in the level and cost. A click
 * runs the upgrade command for this factory and line. The command's callback shows the level-up
 * effect at the button, refreshes the text, and sends MaterialStationLvUp when the current task is
 * a station-level task.
 */
using System.Collections.Generic;
using Runtime.Commands;
using Runtime.Modules;
using Runtime.Modules.Task;
using UnityEngine;

/// <summary>
/// 材料生产线路径数据
/// </summary>
public class MaterialPathLIneObj : MonoBehaviour
{
    // 箱子位置
    public Transform station;
    // 箱子对应线的位置
    public List<Transform> linePathObjs;
    public List<Transform> LinePathObjs { get; set; }
    [Header("UI")]
    public StationLvUpButton lvUpButton;
    
    public GameObject LvUpEffect;
    private int factoryId;
    private int lineId;
    private void Awake()
    {
        // Registered in Awake, before any Start, so the button can read the player's money once
        // CreateStation wires it up.
        lvUpButton.SetGetMoney(() => Singleton<UserModel>.Instance.GetMoney());
    }

    public void CreateStation(int factoryId, int lineId)
    {
        this.factoryId = factoryId;
        this.lineId = lineId;
        
        int materialStationId = Singleton<LineTable>.Instance.GetTbInt(lineId.ToString(), "MaterialStation");
        GameObject obj = Instantiate(Resources.Load<GameObject>("Prefabs/Blocks/MaterialBlock_" + materialStationId),
            station.position, Quaternion.identity);
        
        // 每一条线的物质箱要自行配置产品种类
        obj.transform.parent= station.parent;
        obj.GetComponent<MaterialBlock>().Init(factoryId, lineId, materialStationId, LinePathObjs, transform);
        lvUpButton.AddClickListener(OnClickLv);
        
        SetTextContent();
    }
    
    /// <summary>
    /// The maximum level equals the number of rows in MaterialStationLvTable.
    /// </summary>
    private int GetMaxLv()
    {
        // 升级等级上限
        return Singleton<MaterialStationLvTable>.Instance.GetTB().Count;
    }

    public void SetTextContent()
    {
        
        // 设置等级
        int lv = Singleton<FactoryModel>.Instance.GetMaterialStationLv(factoryId, lineId);
        lvUpButton.SetLv(lv, GetMaxLv());
        // 设置消耗, 最后一级（满级第9级的cost会是0）
        int cost= Singleton<MaterialStationLvTable>.Instance.GetTbInt(lv.ToString(), "cost");
        lvUpButton.SetCost(cost);
    }
    
    private void AddLvUpEffect(StationLvUpButton button)
    {
        GameObject effect = Instantiate(LvUpEffect, button.transform.position, Quaternion.identity);
        effect.GetComponent<LvUpEffect>().Play();
    }

    private void OnClickLv()
    {
        // 执行升级命令
        List<int> list = new List<int>();
        // The command receives the factory id first and the line id second.
        list.Add(factoryId); 
        list.Add(lineId);

        Singleton<CommandManager>.Instance.Execute(new UpgradeMaterialStationCmd(), list, () =>
        {
            // 表现升级特效
            AddLvUpEffect(lvUpButton);
            // 设置标签内容
            SetTextContent();
            // 检查升级任务
            if (Singleton<TaskInterface>.Instance.IsCurTaskType(TaskType.StationLvUp) || 
                Singleton<TaskInterface>.Instance.IsCurTaskType(TaskType.MSLV))
            {
                Singleton<MsgCenter>.Instance.Send(MsgType.MaterialStationLvUp);
            }
        });
    }
    
    // Update is called once per frame
    void Update()
    {
        // factoryId stays 0 until CreateStation runs, so nothing is looked up before then.
        if (factoryId == 0) return;
        
        //  按等级读取升级消耗
        int lv = Singleton<FactoryModel>.Instance.GetMaterialStationLv(factoryId, lineId);
        var costMoney = Singleton<MaterialStationLvTable>.Instance.GetTbInt(lv.ToString(), "cost");
    }
}
