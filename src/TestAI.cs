/*
 * Test driver for a skeleton animation. It loops idle and plays "idletomake" once when A is
 * pressed. The completion handler then returns to looping idle when that animation ends.
 */
using Runtime.Tools;
using UnityEngine;
using UnityEngine.Events;

public class TestAI : MonoBehaviour
{
    SkeletonAnimationController _skeletonAnimationController;
    void Start()
    {
        _skeletonAnimationController = GetComponent<SkeletonAnimationController>();
        // The handler is assigned rather than added, so it replaces any earlier handler on the
        // controller.
        _skeletonAnimationController.OnAnimationComplete = (string name) =>
         {
             if (name == "idletomake")
             {
                 _skeletonAnimationController.Play("idle",true);
             }
         };
        _skeletonAnimationController.Play("idle", true);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            _skeletonAnimationController.Play("idletomake",false);
        }
    }
}
