using UnityEngine;

/// <summary>
/// 金币飞向目标的特效: coins start here, under the canvas's CoinParent, and fly to targetPos.
/// </summary>
public class CoinEffectMgr : MonoBehaviour
{
    public Transform targetPos;
    public GameObject coin;
    public int coinNum = 8;

    public void StartEffect()
    {
        Transform coinParent = transform.root.Find("CoinParent");
        for (int i = 0; i < coinNum; i++)
        {
            GameObject go = Instantiate(coin, transform.position, Quaternion.identity, coinParent);
            go.GetComponent<UICurrencyCollect>().InitAnimation(targetPos);
        }
    }
}
