/*
 * Drives the skill button and animated model for one station manager, whose kind (Pack, Process or
 * Trans) is set by managerType. The button and model show only once the matching station level
 * reaches GlobalConfig.UnlockMasterNeedStationLv; until then an unlock button shows the
 * requirement, and level-up messages re-check it. Using the skill runs it for skillTime seconds
 * with a countdown, sends per-type start and stop messages, and starts a skillCDTime cooldown.
 * Global SkillStart and SkillStop messages hide or restore the button and switch the model between
 * make and idle.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using DG.Tweening;
using Runtime.Commands;
using Runtime.Modules;
using Runtime.Modules.Task;
using Runtime.Tools;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Color = UnityEngine.Color;

public class TukManager : MonoBehaviour
{
    [Header("UI")]
    public Button SkillButton;
    public Transform tukManagerModel;

    public Button unlockButton;
    
    private Spine.Unity.SkeletonAnimation skeletonAnimation;
    private SkeletonAnimationController skeletonAnimationController;
    public TextMeshProUGUI countDownText;

    [Header("Data")]
    public ManagerType managerType;
    private int factoryId;
    private int lineId;

    /// <summary>
    /// Read once at creation and not refreshed in Start; it sets both the countdown length and the
    /// wait in UseSkill.
    /// </summary>
    private int skillTime = GlobalConfig.LeaderSkillDurationTime;
    public int skillCDTime = GlobalConfig.LeaderSkillCD;
    /// <summary>
    /// True from the use of the skill until RunCD ends; while set, neither UpdateUnlockState nor
    /// OnHandleGlobalSkillStop will show the skill button.
    /// </summary>
    private bool isCD = false;
    private float countDownTime = 0;
    
    void Start()
    {
        // Replaces any Inspector value of skillCDTime with the global cooldown.
        skillCDTime = GlobalConfig.LeaderSkillCD;
        countDownText.gameObject.SetActive(false);
        SkillButton.onClick.AddListener(OnUseSkill);
        unlockButton.onClick.AddListener(OnShowUnlockInfo);
        // If no SkeletonAnimation is found under this object, the next line throws, and the
        // message registrations and the unlock check below never run.
        skeletonAnimation = GetComponentInChildren<Spine.Unity.SkeletonAnimation>();
        skeletonAnimationController = skeletonAnimation.gameObject.GetComponent<SkeletonAnimationController>();
        
        Singleton<MsgCenter>.Instance.Register(MsgType.SkillStart,OnHandleGlobalSkillStart);
        Singleton<MsgCenter>.Instance.Register(MsgType.SkillStop,OnHandleGlobalSkillStop);
        
        UpdateUnlockState();
        RegisterLvUpMsg();
    }

    private void OnShowUnlockInfo()
    {
        //弹窗
        TipPanel.Show(GetUnlockInfoText());
    }

    void RegisterLvUpMsg()
    {
        // Each manager type listens for its own level-up message; any other type registers
        // nothing, so its unlock state is set only once, in Start.
        switch (managerType)
        {
            case ManagerType.Pack:
                Singleton<MsgCenter>.Instance.Register(MsgType.OnStationLevelUp,
                    () =>
                    {
                        UpdateUnlockState();
                    });
                break;
            case ManagerType.Process:
                Singleton<MsgCenter>.Instance.Register(MsgType.OnProcessStationLevelUp,
                    () =>
                    {
                        UpdateUnlockState();
                    });
                break;
            case ManagerType.Trans:
                Singleton<MsgCenter>.Instance.Register(MsgType.OnWorkerLvUp,
                    () =>
                    {
                        UpdateUnlockState();
                    });
                break;
        }
        
    }

    private void UpdateUnlockState()
    {
        // Leaves visibility alone during a skill or cooldown, so a level-up arriving then cannot
        // re-show the skill button early.
        if (IsSkillRunning() || isCD)
        {
            return;
        }
        var isUnlock = IsUnlock();
        SkillButton.gameObject.SetActive(isUnlock);
        tukManagerModel.gameObject.SetActive(isUnlock);
        unlockButton.gameObject.SetActive(!isUnlock);
    }

    private bool IsSkillRunning()
    {
        switch (managerType)
        {
            case ManagerType.Pack:
                return SkillManager.Instance.IsInPackSkill;
            case ManagerType.Process:
                return SkillManager.Instance.IsInProcessSkill;
            case ManagerType.Trans:
                return SkillManager.Instance.IsInTransSkill;
        }
        // Unknown manager types count as running, so UpdateUnlockState does nothing for them.
        return true;
    }
    
    private bool IsUnlock()
    {
        // The ids are re-read from the LinePathRootObj on the hierarchy root at every check; a
        // root without that component throws here.
        factoryId = transform.root.GetComponent<LinePathRootObj>().factoryId;
        lineId = transform.root.GetComponent<LinePathRootObj>().lineId;
        switch (managerType)
        {
            case ManagerType.Pack:
                return IsPackManagerUnlock();
            case ManagerType.Process:
                return IsProcessManagerUnlock();
            case ManagerType.Trans:
                return IsTransManagerUnlock();
        }

        return true;
    }

    private string GetUnlockInfoText()
    {
        factoryId = transform.root.GetComponent<LinePathRootObj>().factoryId;
        lineId = transform.root.GetComponent<LinePathRootObj>().lineId;

        // All three types share this threshold, which string.Format puts into the {0} placeholder
        // of the TextMap text.
        var lvRequired = GlobalConfig.UnlockMasterNeedStationLv;

        switch (managerType)
        {
            case ManagerType.Pack:
                return String.Format(TextMapManager.Instance.GetText("PackStationMasterUnlock"), lvRequired);
            case ManagerType.Process:
                return string.Format(TextMapManager.Instance.GetText("ProcessStationMasterUnlock"), lvRequired);
            case ManagerType.Trans:
                return string.Format(TextMapManager.Instance.GetText("TransStationMasterUnlock"), lvRequired);
        }

        // Other manager types get no text.
        return "";
    }

    private bool IsPackManagerUnlock()
    {
        var boxStationLv = FactoryModel.Instance.GetBoxStationLv(factoryId, lineId);
        // Unlocked at or above the threshold: with a threshold of 5, level 4 stays locked and
        // level 5 unlocks.
        return boxStationLv >= GlobalConfig.UnlockMasterNeedStationLv;
    }
    
    private bool IsProcessManagerUnlock()
    {
        // Compares the value from GetProcessStationMaxLv against the same threshold.
        var processStationLv = FactoryModel.Instance.GetProcessStationMaxLv(factoryId, lineId);
        return processStationLv >= GlobalConfig.UnlockMasterNeedStationLv;
    }

    private bool IsTransManagerUnlock()
    {
        var transStationLv = FactoryModel.Instance.GetTransStationLv(factoryId, lineId);
        return transStationLv >= GlobalConfig.UnlockMasterNeedStationLv;
    }

    void OnHandleGlobalSkillStop()
    {
        // Restores the button only for an unlocked manager that is out of cooldown; idle plays
        // either way.
        if (IsUnlock() && !isCD)
        {
            SkillButton.gameObject.SetActive(true);
        }
        Play("idle");
    }

    void OnHandleGlobalSkillStart()
    {
        // Reacts to any global skill start, even one this manager did not trigger.
        SkillButton.gameObject.SetActive(false);
        Play("make");
    }

    public void Play(string state)
    {
        skeletonAnimationController.Play(state, true);
    }

    void OnUseSkill()
    {
        AudioManager.Instance.PlaySkillSound();
        StartCoroutine(UseSkill());
        
    }

    IEnumerator RunCD()
    {
        // The cooldown counts from the moment of use, alongside the skill rather than after it, so
        // a cooldown shorter than skillTime re-shows the button mid-skill.
        yield return new WaitForSeconds(skillCDTime);
        SkillButton.gameObject.SetActive(true);
        isCD = false;
    }

    IEnumerator UseSkill()
    {
        // StartCoroutine runs RunCD up to its first wait before returning, so isCD is set before
        // RunCD can clear it.
        StartCoroutine(RunCD());
        isCD = true;
        countDownText.gameObject.SetActive(true);
        countDownTime = skillTime;
        // The callback always sends OnMasterSkill, and sends OnMasterDoSkill first only while the
        // current task type is MasterSkillNumber.
        Singleton<CommandManager>.Instance.Execute(new UseMasterSkillCmd(), () =>
        {
            if (TaskInterface.Instance.IsCurTaskType(TaskType.MasterSkillNumber))
            {
                Singleton<MsgCenter>.Instance.Send(MsgType.OnMasterDoSkill);
            }
            Singleton<MsgCenter>.Instance.Send(MsgType.OnMasterSkill);
        });
        Play("make");
        SkillButton.gameObject.SetActive(false);
        SendStartSkillMsgByType();
        yield return new WaitForSeconds(skillTime);
        countDownTime = 0;
        countDownText.gameObject.SetActive(false);
        Play("idle");
        SendStopSkillMsgByType();
    }

    void Update()
    {
        if (countDownTime > 0)
        {
            countDownTime -= Time.deltaTime;
            // Convert.ToInt32 rounds to the nearest value, with ties to even, so 9.7 s left shows
            // 10s and 2.5 s shows 2s; the last tick may go slightly negative and shows 0s.
            countDownText.text = Convert.ToInt32(countDownTime) + "s";
        }
    }
    
    public void SendStartSkillMsgByType()
    {
        switch (managerType)
        {
            case ManagerType.Pack:
                Singleton<MsgCenter>.Instance.Send(MsgType.PackSkillStart);
                break;
            case ManagerType.Process:
                Singleton<MsgCenter>.Instance.Send(MsgType.ProcessSkillStart);
                break;
            case ManagerType.Trans:
                Singleton<MsgCenter>.Instance.Send(MsgType.TransSkillStart);
                break;
        }
    }
    
    public void SendStopSkillMsgByType()
    {
        switch (managerType)
        {
            case ManagerType.Pack:
                Singleton<MsgCenter>.Instance.Send(MsgType.PackSkillStop);
                break;
            case ManagerType.Process:
                Singleton<MsgCenter>.Instance.Send(MsgType.ProcessSkillStop);
                break;
            case ManagerType.Trans:
                Singleton<MsgCenter>.Instance.Send(MsgType.TransSkillStop);
                break;
        }
    }
}
