using UnityEngine;

/// <summary>
/// 金币飞向目标的特效
/// </summary>
public class CoinEffectMgr : MonoBehaviour
{
    public Transform targetPos;

    public void StartEffect()
    {
    }
}
