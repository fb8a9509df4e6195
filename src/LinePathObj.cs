using UnityEngine;

/// <summary>
/// Per-line path markers placed in the scene.
/// </summary>
public class LinePathObj : MonoBehaviour
{
    // 每条线的末尾目标位置: 位置关系收口到Line里面
    // 后续直接能获取出箱的位置
    public Transform targetPos;
    // 箱子底部位置: 
    public Transform bottom;
    // 转角的时候需要用到
    public bool IsHorizontal;
}
