using UnityEngine;

/// <summary>
/// 放在路径格子(PathBlock)上的机器的基类
/// </summary>
public class Block : MonoBehaviour
{
    public string blockType;
}
