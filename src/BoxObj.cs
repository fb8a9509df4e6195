using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 打包后的箱子
/// </summary>
public class BoxObj : MonoBehaviour
{
    public int Price { get; set; }

    public void SetLineData(int factoryId, int lineId)
    {
    }

    public void SetTargetPos(Transform target)
    {
    }

    public void SetTargetPos(List<Transform> targets)
    {
    }
}
