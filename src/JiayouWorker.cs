/*
 * Every frame, applies the TukSkin skin to the Spine skeleton and ties the worker to the product
 * speed. At a ProductMoveSpeed of exactly 1, the child named Effect is hidden and the animation
 * runs at normal speed. Any other value shows the Effect child and doubles the animation speed.
 */
using Spine;
using Spine.Unity;
using UnityEngine;
using AnimationState = Spine.AnimationState;

public class JiayouWorker : MonoBehaviour
{
    [Header("动画文件")]
    private SkeletonAnimation skeletonAnimation; // 骨骼动画组件
    private AnimationState spineAnimationState; // 获取动画状态track

    public string TukSkin = "sk1";

    private void Start()
    {
        skeletonAnimation = GetComponent<SkeletonAnimation>();
        spineAnimationState = skeletonAnimation.state;
    }

    // Update is called once per frame
    void Update()
    {
        if (skeletonAnimation != null)
        {
            skeletonAnimation.skeleton.SetSkin(TukSkin);
        }
        
        if (Singleton<SkillManager>.Instance.ProductMoveSpeed == 1f)
        {
            transform.Find("Effect").gameObject.SetActive(false);
            spineAnimationState.TimeScale = 1f;
        }
        else {
            transform.Find("Effect").gameObject.SetActive(true);
            spineAnimationState.TimeScale = 2f;
        }
    }
}
