/*
 * While enabled, spawns a duck as a child of this object at dropPos every 1.5 to 3 seconds, sends
 * it toward endPos, and plays the ske effect 0.1 s after each drop.
 */
using System.Collections;
using System.Collections.Generic;
using Runtime.Tools;
using TMPro;
using UnityEngine;

public class Yalan : MonoBehaviour
{
    public GameObject duck;
    public Transform dropPos;
    public Transform endPos;
    public SkeletonAnimationController ske;
    
     void OnEnable()
    {
        // Disabling the object stops this coroutine, and each re-enable starts a fresh loop.
        StartCoroutine(Timer());
    }

    IEnumerator Timer()
    {
        while (true)
        {
            // A new random delay is drawn before every duck.
            yield return new WaitForSeconds(Random.Range(1.5f, 3f));
            DropDuck();
        }
    }

    void DropDuck()
    {
        GameObject go = Instantiate(duck, dropPos.position, Quaternion.identity,this.transform);
        go.GetComponent<Duck>().Init();
        go.GetComponent<Duck>().PlayDrop();
        go.GetComponent<Duck>().SetTargetPos(endPos);
        StartCoroutine(DropDuckIE());
    }
    /// <summary>
    /// 出鸭子时播放特效动画
    /// </summary>
    /// <returns></returns>
    IEnumerator DropDuckIE()
    {
        yield return new WaitForSeconds(0.1f);
        ske.gameObject.SetActive(true);
        ske.PlayForce("animation",0);
    }
}
