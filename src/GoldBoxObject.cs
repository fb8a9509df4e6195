/*
 * Decides when the reward box and its background are shown. While a cooldown read from CDModel
 * remains, the box is hidden and the cooldown is counted down locally once per second. After that,
 * the box appears only if the current task id is past GlobalConfig.AdBoxUnlockMainTaskId, and this
 * is checked again whenever a task finishes. Clicking the box opens the reward panel with gold
 * based on current idle earnings. Clicking it, or letting the box's own countdown run out, hides
 * it, records a new cooldown and restarts the local count.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Runtime.Modules;
using UnityEngine;
using UnityEngine.UI;

public class GoldBoxObject : MonoBehaviour
{
    public GoldBox goldBox;
    [SerializeField]
    private int CountDownTime;
    public Image bg;
    // Start is called before the first frame update
    void Start()
    {
        // 使用挂钟计时
        CountDownTime = Singleton<CDModel>.Instance.GetAdBoxCdResidueSecond();
        if (CountDownTime > 0)
        {
            StartCoroutine(RunCountTime());
        }

        UpdateGoldBoxActive();
        goldBox.SetOnClickListener(OnClickGoldBox);
        goldBox.SetOnCountDownOver(() =>
        {
            Debug.Log("没有领奖 进入CD了");
            goldBox.gameObject.SetActive(false);
            bg.gameObject.SetActive(false);
            RecordCD();
            StartCoroutine(RunCountTime());
        });
        
        
        Singleton<MsgCenter>.Instance.Register(MsgType.FinishTask, OnFinishTask);
    }

    void RecordCD()
    {
        // The remaining time is read back from CDModel after recording, so the local count starts
        // from the cooldown just stored.
        Singleton<CDModel>.Instance.RecordAdBoxCd();
        CountDownTime = Singleton<CDModel>.Instance.GetAdBoxCdResidueSecond();
    }
    
    void UpdateGoldBoxActive(bool ignoreCountTime=false)
    {
        // While a cooldown remains, the box stays hidden whatever the task progress, so
        // task-finish messages during a cooldown leave it hidden.
        if (!ignoreCountTime && CountDownTime > 0)
        {
            goldBox.gameObject.SetActive(false);
            bg.gameObject.SetActive(false);
            return;
        }
        
        // 待完成任务id
        var curTaskId = Singleton<TaskModel>.Instance.GetCurTaskId();
        if (curTaskId > GlobalConfig.AdBoxUnlockMainTaskId)
        {
            Debug.Log("任务满足");
            goldBox.gameObject.SetActive(true);
            bg.gameObject.SetActive(true);
        }
        else
        {
            Debug.Log("任务不满足");
            goldBox.gameObject.SetActive(false);
            bg.gameObject.SetActive(false);
        }
    }

    void OnFinishTask()
    {
        UpdateGoldBoxActive();
    }

    // 打开宝箱奖励界面
    void OnClickGoldBox()
    {
        // Gold is 1000 plus fifteen times the current earnings; 20 earned gives 1300.
        var gold = GetGold10();
        
        MonoSingleton<UIManager>.Instance.ShowUI<int>("GoldBoxPanel", gold);
        goldBox.gameObject.SetActive(false);
        bg.gameObject.SetActive(false);
        RecordCD();
        StartCoroutine(RunCountTime());
    }

    private int GetGold10()
    {
        var curEarnGold = MonoSingleton<UIHelper>.Instance.CurTimeEarnGold;
        
        // 固定金币 + 当前挂机收益 * 15
        return 1000 + curEarnGold * 15;
    }

    IEnumerator RunCountTime()
    {
        while (CountDownTime > 0)
        {
            yield return new WaitForSeconds(1);
            CountDownTime--;
        }
        // When the local countdown ends the box is shown if the task check allows it.
        UpdateGoldBoxActive();
    }
}
