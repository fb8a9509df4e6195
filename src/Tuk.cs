using System;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// 机器上的工人
/// </summary>
public class Tuk : MonoBehaviour
{
    public SkeletonAnimation skeletonAnimation;
    public MoodObj mood;
    public float timeScale = 1;
    public string TukSkin { get; set; }

    public void Init(string tukName, bool noPos1 = false)
    {
    }

    public void SetActions(Action<TestProduct> onTake, Action<Vector2> onCreate)
    {
    }

    public void Work(bool isWork)
    {
    }

    public void SetInputId(int inputId)
    {
    }

    public void SetTimeScale(float scale)
    {
    }

    public void SetSortingOrder(int sortOrderIndex)
    {
    }

    public void SetOnClickMood(Action onClick)
    {
    }

    public void StopWork()
    {
    }

    public void ResumeWork()
    {
    }
}
