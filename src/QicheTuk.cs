/*
 * Plays looping run or idle animations on the attached skeleton controller. It reapplies TukSkin
 * every frame, so setting the field from outside switches the skin on the next frame.
 */
using UnityEngine;
using Runtime.Tools;

public class QicheTuk : MonoBehaviour
{
    SkeletonAnimationController _skeletonAnimationController;
    public string TukSkin = "sk1";

    void Start()
    {
        _skeletonAnimationController = GetComponent<SkeletonAnimationController>();
    }

    public void PlayRun()
    {
        _skeletonAnimationController.Play("run", true);
    }
    public void PlayIdle()
    {
        _skeletonAnimationController.Play("idle", true);
    }
    private void Update()
    {
        // The controller is null until Start has run.
        if (_skeletonAnimationController != null)
        {
            _skeletonAnimationController.SetSkin(TukSkin);
        }
    }
}
