/*
 * Shows one mood icon at a time above a worker. Each mood value maps to a prefab that is
 * instantiated under border at localtionTransform, looped on its "make" animation, and destroyed
 * when stopped or replaced. PlayMood rejects a request whose value is not above the mood already
 * playing, and an optional coroutine stops the mood after a duration. The map is filled in Start,
 * so PlayMood only works after Start has run. Clicks raise OnClick, and while the last started
 * mood is Lazy they also play a click effect that hides itself when its animation completes.
 */
using Runtime.Tools;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MoodObj : MonoBehaviour
{

    public Dictionary<MoodType, GameObject> moodMap = new Dictionary<MoodType, GameObject>();

    /// <summary>
    /// The numbers are priorities compared by CheckPlayingHighPriority, not an order; None marks
    /// that nothing is playing.
    /// </summary>
    public enum MoodType {
        None = 0,
        Cheer = 100,
        Happy = 90,
        Hot = 80,
        Tired = 70,
        Lazy = 20,
        Bored = 10
    };

    private SkeletonAnimationController controller;
    public Transform border;
    public Transform localtionTransform;

    public GameObject bored;
    public GameObject cheer;
    public GameObject happy;
    public GameObject hot;
    public GameObject tired;
    public GameObject lazy;
    public Transform LasyEffect;

    public SkeletonAnimationController clickEffect;

    #region 简易回调机制
    public UnityEngine.Events.UnityAction OnClick { get; set; }
    #endregion

    private MoodType curPlayingMood = MoodType.None;
    private Coroutine moodTimer;

    public string moodType;


    // Start is called before the first frame update
    void Start()
    {
        InitMoodMap();
        border.gameObject.SetActive(false);
        // The effect hides itself after each play, so OnMouseUp can reactivate and replay it.
        clickEffect.OnAnimationComplete = (name =>
        {
            clickEffect.gameObject.SetActive(false);
        });
        clickEffect.gameObject.SetActive(false);
    }

    /// <summary>
    /// Dictionary.Add throws on a duplicate key, so this must run once; None gets no entry.
    /// </summary>
    void InitMoodMap() {
        moodMap.Add(MoodType.Cheer, cheer);
        moodMap.Add(MoodType.Bored, bored);
        moodMap.Add(MoodType.Happy, happy);
        moodMap.Add(MoodType.Tired, tired);
        moodMap.Add(MoodType.Lazy, lazy);
        moodMap.Add(MoodType.Hot, hot);
    }


    void MoodTest() {
    }




 
    void ShowMood() {
        border.gameObject.SetActive(true);
        if (controller) {
            Destroy(controller.gameObject);
            controller = null;
        }

        GameObject newObj = Instantiate(cheer, localtionTransform.position, Quaternion.identity);
        newObj.transform.parent = border;
        newObj.GetComponent<MeshRenderer>().sortingOrder = 4;
        newObj.GetComponent<MeshRenderer>().sortingLayerName = "Worker";

        controller = newObj.GetComponent<SkeletonAnimationController>();
        controller.Play("make", true);


    }

    /// <summary>
    /// A durationTime of 0 leaves the mood up until StopMood or a higher mood replaces it; any
    /// other value stops it after that many seconds.
    /// </summary>
    public void PlayMood(MoodType moodType, float durationTime = 0) {

        if (CheckPlayingHighPriority(moodType)) {
            return;
        }

        _PlayMood(moodType);
        // The timer of the mood replaced is cancelled, so it cannot stop this one early.
        if (moodTimer != null) {
            StopCoroutine(moodTimer);
            moodTimer = null;
        }
        if (durationTime != 0) {
            moodTimer = StartCoroutine(Timer(durationTime));
        }
    }

    IEnumerator Timer(float durationTime) {
        yield return new WaitForSeconds(durationTime);
        StopMood();
    }

    /// <summary>
    /// Returns at once when nothing is shown, so a late timer or a repeated call does nothing;
    /// otherwise it clears the priority so any mood can play next.
    /// </summary>
    public void StopMood() {
        if (controller == null) {
            return;
        }
        GameObject.Destroy(controller.gameObject);
        controller = null;
        border.gameObject.SetActive(false);
        curPlayingMood = MoodType.None;
        LasyEffect.gameObject.SetActive(false);
    }

    void _PlayMood(MoodType moodType) {
        _curMoodType = moodType;
        border.gameObject.SetActive(true);
        if (controller != null)
        {
            Destroy(controller.gameObject);
            controller = null;
        }
        // Throws KeyNotFoundException for None, the only value without a prefab.
        GameObject newObj = GameObject.Instantiate(moodMap[moodType], localtionTransform.position, Quaternion.identity);
        newObj.transform.parent = border;
        newObj.GetComponent<MeshRenderer>().sortingOrder = 4;
        newObj.GetComponent<MeshRenderer>().sortingLayerName = "Worker";

        controller = newObj.GetComponent<SkeletonAnimationController>();
        controller.Play("make", true);


        if (moodType == MoodType.Lazy) {
            LasyEffect.gameObject.SetActive(true);
        } else
        {
            LasyEffect.gameObject.SetActive(false);
        }
        
        curPlayingMood = moodType;
    }

    int GetEnumValue<T>(T enumValue) {
        return Convert.ToInt32(enumValue);
    }


    /// <summary>
    /// Equal values count as blocking, so a mood cannot restart itself: with Cheer (100) playing, a
    /// Cheer or Happy (90) request returns true and is dropped, while nothing playing lets anything
    /// through.
    /// </summary>
    bool CheckPlayingHighPriority(MoodType moodType) {
        if (curPlayingMood == MoodType.None) {
            return false;
        }
        return GetEnumValue(curPlayingMood) >= GetEnumValue(moodType);
    }

    private MoodType _curMoodType;


    private void OnMouseUp()
    {
        // _curMoodType holds the last mood started by _PlayMood; StopMood leaves it unchanged.
        if (_curMoodType == MoodType.Lazy) {
            clickEffect.gameObject.SetActive(true);
            clickEffect.PlayForce("animation");
        }

        OnClick?.Invoke();
    }




}
