using UnityEngine;

/// <summary>
/// 打包站
/// </summary>
public class BoxStation : MonoBehaviour
{
    public int FactoryId;
    public int LineId;
    public Transform targetPos1;
    public Transform targetPos2;
}
