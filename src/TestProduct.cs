using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 沿产线路径移动的产品
/// </summary>
public class TestProduct : MonoBehaviour
{
    public int ProductId { get; set; }
    public int Price { get; set; }
    public float speed = 1f;
    public int curPathIndex;
    public List<Transform> LinePathObjs;

    public void SetLineData(int factoryId, int lineId)
    {
    }

    public void BeginMove()
    {
    }
}
