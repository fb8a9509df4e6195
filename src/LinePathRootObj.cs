/*
 * On Start, collects every LinePathObj below this object, inactive ones included, as the ordered
 * path list, and shares that list with the material path and the process paths. The flowing lines
 * are drawn now and drawn again on each RefreshProductionLine message. Process paths are revealed
 * in order. Each one is shown only when its station level is zero or above, and an active one
 * registers a callback that shows the next; the first hidden one ends the chain. The material
 * station and the pack storage are then set up for this factory and line.
 */
using System.Collections.Generic;
using Runtime.Modules;
using Runtime.Objects;
using UnityEngine;

/// <summary>
/// Marks which factory and line a path hierarchy belongs to, and starts that line.
/// </summary>
public class LinePathRootObj : MonoBehaviour
{
    public int factoryId;
    public int lineId;

    // 路径对象, 按产线顺序
    private List<Transform> linePathObjs = new List<Transform>();
    private ProcessPathLineObj[] processPaths;

    void Start()
    {
        foreach (LinePathObj obj in GetComponentsInChildren<LinePathObj>(true))
        {
            linePathObjs.Add(obj.transform);
        }
        Singleton<MsgCenter>.Instance.Register(MsgType.RefreshProductionLine, ShowLines);
        ShowLines();

        MaterialPathLIneObj material = GetComponentInChildren<MaterialPathLIneObj>();
        material.LinePathObjs = linePathObjs;
        material.CreateStation(factoryId, lineId);

        processPaths = GetComponentsInChildren<ProcessPathLineObj>(true);
        for (int i = 0; i < processPaths.Length; i++)
        {
            ShowProcess(i);
        }
        GetComponentInChildren<PackStatingStorage>().Init(factoryId, lineId);
    }

    // 已开放(等级0以上)的加工站才显示, 解锁后显示下一个
    void ShowProcess(int index)
    {
        if (index >= processPaths.Length)
        {
            return;
        }
        // The same index picks both the process station id from FactoryModel and the matching path
        // object, so the two lists must be in the same order.
        int processId = Singleton<FactoryModel>.Instance.GetProcessStations(lineId)[index];
        ProcessPathLineObj path = processPaths[index];
        path.gameObject.SetActive(Singleton<FactoryModel>.Instance.GetProcessStationLv(factoryId, lineId, processId) >= 0);
        if (!path.gameObject.activeSelf)
        {
            return;
        }
        path.LinePathObjs = linePathObjs;
        path.SetOnClickComplete(() => ShowProcess(index + 1));
        path.Init(factoryId, lineId, processId);
    }

    // 流动线沿路径: 每段先竖直到底部, 再到目标位置
    void ShowLines()
    {
        List<MovingLinePathInfo> infos = new List<MovingLinePathInfo>();
        foreach (Transform t in linePathObjs)
        {
            LinePathObj path = t.GetComponent<LinePathObj>();
            // Each path adds two segments: a vertical drop from the path object's position to its
            // bottom, then a run from the bottom to the target, marked horizontal according to
            // IsHorizontal.
            infos.Add(MovingLinesObject.CreateLinePathInfo(t.position, path.bottom.position, false));
            infos.Add(MovingLinesObject.CreateLinePathInfo(path.bottom.position, path.targetPos.position, path.IsHorizontal));
        }
        GetComponentInChildren<MovingLinesObject>().ShowLines(infos);
    }
}
