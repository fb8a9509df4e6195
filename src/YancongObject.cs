/*
 * On each click, spawns an unparented duck at dropPos headed for endPos, gives this object a short
 * scale bounce, and plays a click sound. It also shows an effect that hides itself when its
 * animation completes.
 */
using DG.Tweening;
using Runtime.Tools;
using UnityEngine;

public class YancongObject : MonoBehaviour
{
    public GameObject duck;
    public Transform dropPos;
    public Transform endPos;
    public Transform effect;
    private void Start()
    {
        effect.gameObject.SetActive(false);
        effect.GetComponent<SkeletonAnimationController>().OnAnimationComplete = name =>
        {
            effect.gameObject.SetActive(false);
        };
    }
    /// <summary>
    /// Unity fires OnMouseUp only when this object has a collider.
    /// </summary>
    void OnMouseUp()
    {
        GameObject go = Instantiate(duck, dropPos.position, Quaternion.identity);
        go.GetComponent<Duck>().Init();
        go.GetComponent<Duck>().PlayDrop();
        go.GetComponent<Duck>().SetTargetPos(endPos);
        // Killing running tweens and resetting the scale makes a click during the bounce restart
        // from full size, not from mid-tween.
        transform.DOKill();
        transform.localScale = Vector3.one;
        // Grows to 1.2 over 0.1 s, then shrinks back to 1 over another 0.1 s.
        transform.DOScale(1.2f, 0.1f).OnComplete(() =>
        {
            transform.DOScale(1f, 0.1f).OnComplete(() =>
            {
                
            });
        });
        effect.gameObject.SetActive(true);
        effect.GetComponent<SkeletonAnimationController>().PlayForce("animation", 0);
        AudioManager.Instance.PlayDuckClick();
    }
    void Update()
    {
        
    }
}
