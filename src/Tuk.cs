/*
 * Runs a machine worker's Spine cycle. Each frame Update starts "idletomake" once the worker is
 * not stopped, is not already making, and either needs no input or holds one. OnTriggerStay2D
 * claims an overlapping TestProduct whose ProductId equals inputId and hands it to onTake. When
 * "make" completes, OnAnimationComplete clears the flags, plays idle and passes pos2's position to
 * onCreate, which reopens the cycle. StopWork freezes the skeleton and blocks taking and starting
 * until ResumeWork.
 */
using System;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// 机器上的工人: takes an input product that reaches its trigger (pos1), plays idletomake and make,
/// then hands pos2 to onCreate. A worker without pos1 (material) needs no input.
/// </summary>
public class Tuk : MonoBehaviour
{
    public SkeletonAnimation skeletonAnimation;
    public MoodObj mood;
    // 出料位置
    public Transform pos2;
    public float timeScale = 1;
    public string TukSkin { get; set; } = "sk1";

    private bool noPos1;
    private int inputId;
    private bool isMaking;
    private bool hasInput;
    private bool isStop;
    private Action<TestProduct> onTake;
    private Action<Vector2> onCreate;

    void Start()
    {
        skeletonAnimation.state.Complete += OnAnimationComplete;
    }

    public void Init(string tukName, bool noPos1 = false)
    {
        name = tukName;
        this.noPos1 = noPos1;
    }

    public void SetActions(Action<TestProduct> onTake, Action<Vector2> onCreate)
    {
        this.onTake = onTake;
        this.onCreate = onCreate;
    }

    // 待机时播放idle
    public void Work(bool isWork)
    {
        if (!isWork && !isMaking)
        {
            skeletonAnimation.state.SetAnimation(0, "idle", true);
        }
    }

    public void SetInputId(int inputId)
    {
        this.inputId = inputId;
    }

    public void SetTimeScale(float scale)
    {
        timeScale = scale;
        // While stopped the skeleton stays at 0, but the requested scale is still kept in
        // timeScale for ResumeWork; e.g. SetTimeScale(2) while stopped stores 2 and shows nothing
        // until resumed.
        skeletonAnimation.timeScale = isStop ? 0 : scale;
    }

    public void SetSortingOrder(int sortOrderIndex)
    {
        skeletonAnimation.GetComponent<MeshRenderer>().sortingOrder = sortOrderIndex;
    }

    public void SetOnClickMood(Action onClick)
    {
        mood.OnClick = () => onClick();
    }

    // 偷懒: 不取料也不生产
    public void StopWork()
    {
        isStop = true;
        SetTimeScale(timeScale);
    }

    public void ResumeWork()
    {
        isStop = false;
        SetTimeScale(timeScale);
    }

    void Update()
    {
        // The skin is set again every frame, so a new TukSkin shows on the next frame, even while
        // stopped.
        skeletonAnimation.skeleton.SetSkin(TukSkin);
        if (isStop || isMaking || !(noPos1 || hasInput))
        {
            return;
        }
        // Set before the animation starts so later frames do not restart idletomake while the
        // cycle runs.
        isMaking = true;
        skeletonAnimation.state.SetAnimation(0, "idletomake", false);
    }

    void OnAnimationComplete(Spine.TrackEntry entry)
    {
        if (entry.Animation.Name == "idletomake")
        {
            skeletonAnimation.state.SetAnimation(0, "make", false);
        }
        else if (entry.Animation.Name == "make")
        {
            // Both flags must be cleared before Work(false), whose !isMaking check would otherwise
            // skip the idle animation.
            isMaking = false;
            hasInput = false;
            Work(false);
            onCreate?.Invoke(pos2.position);
        }
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        // hasInput limits the worker to one product per cycle, even when several matching products
        // overlap the trigger.
        if (noPos1 || isStop || hasInput)
        {
            return;
        }
        TestProduct product = other.GetComponent<TestProduct>();
        if (product == null || product.ProductId != inputId)
        {
            return;
        }
        hasInput = true;
        onTake?.Invoke(product);
    }
}
