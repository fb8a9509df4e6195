using Runtime.Tools;
using UnityEngine;

/// <summary>
/// 掉下来后走到终点的鸭子
/// </summary>
public class Duck : MonoBehaviour
{
    public SkeletonAnimationController skeletonAnimationController;

    /// <summary>
    /// World units per second, like the coin duck's run.
    /// </summary>
    public float speed = 1f;

    private Transform targetPos;
    private bool isWalk;

    public void Init()
    {
        isWalk = false;
        // 掉落动画播完后开始走
        skeletonAnimationController.OnAnimationComplete = name =>
        {
            if (name == "drop")
            {
                isWalk = true;
                skeletonAnimationController.Play("run", true);
            }
        };
    }

    public void PlayDrop()
    {
        skeletonAnimationController.PlayForce("drop");
        AudioManager.Instance.PlayRandomDuck();
    }

    public void SetTargetPos(Transform target)
    {
        targetPos = target;
        // The rig faces left; -1 turns it to a target on the right.
        skeletonAnimationController.transform.localScale = new Vector3(transform.position.x < target.position.x ? -1 : 1, 1, 1);
    }

    void Update()
    {
        if (!isWalk) return;
        transform.position = Vector2.MoveTowards(transform.position, targetPos.position, speed * Time.deltaTime);
        // 走到终点就消失
        if (Vector2.Distance(transform.position, targetPos.position) < 0.01f)
        {
            Destroy(gameObject);
        }
    }
}
