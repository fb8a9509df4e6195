/*
 * A one-shot level-up effect. Play starts the animation named animation on track 0 without looping
 * and plays the level-up sound. When the controller reports that the animation has finished, the
 * GameObject is destroyed half a second later.
 */
using Runtime.Tools;
using Spine;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using AnimationState = Spine.AnimationState;

public class LvUpEffect : MonoBehaviour
{
    [Header("动画文件")]
    private SkeletonAnimation skeletonAnimation; // 骨骼动画组件
    private AnimationState spineAnimationState; // 获取动画状态track

    private SkeletonAnimationController _skeletonAnimationController;
    public AnimationReferenceAsset animation;

    private void Awake()
    {
        _skeletonAnimationController = GetComponent<SkeletonAnimationController>();
    }

    public void Play()
    {
        _skeletonAnimationController.Play("animation", false, 0);
        // 播放结束后销毁
        _skeletonAnimationController.OnAnimationComplete = OnAnimationComplete;
        
        AudioManager.Instance.PlayLvUpSound();
    }

    private void OnAnimationComplete(string name)
    {
        Destroy(gameObject, 0.5f);
    }
}
