using UnityEngine;

/// <summary>
/// 掉下来后走到终点的鸭子
/// </summary>
public class Duck : MonoBehaviour
{
    public void Init()
    {
    }

    public void PlayDrop()
    {
    }

    public void SetTargetPos(Transform target)
    {
    }
}
