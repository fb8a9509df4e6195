/*
 * Task bar on the main screen. SetTaskInfo is the central refresh: it hides the task button when
 * the model reports the current task finished, and otherwise stores the current task ID and fills
 * the text, colour, icons and progress bar. It runs on entry, on FinishTask and NtfTaskProcess,
 * and on SpendMoney for gold-spend tasks. Clicking an unfinished task opens TaskDetailPanel; a
 * claimable one runs FinishTaskCmd and plays coin effects. A newly begun task slides in a speaking
 * head whose exit decides whether the task text is clickable.
 */
using System.Collections;
using DG.Tweening;
using Runtime.Commands;
using Runtime.Modules;
using Runtime.Modules.Task;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TaskPanel : BaseUI, IPointerClickHandler
{
    public Button taskButton;
    public TextMeshProUGUI taskInfoText;
    public TextMeshProUGUI dialogText;
    public FloatGoldInfo floatGoldInfo;

    //对话框
    public RectTransform DialogObject;

    public RectTransform DialogBorder;

    /// <summary>
    /// Zero means the position has not been measured yet; ShowDialog caches the dialog's on-screen
    /// position here on first use.
    /// </summary>
    private Vector3 defaultPos = Vector3.zero;

    private Vector3 hidePos;

    public Image bar;
    public Image unFinishIco;
    public Image finishIco;

    public RectTransform floatTip;

    private int taskId;
    public float headMoveTime;
    /// <summary>
    /// True from the end of the slide-in until the slide-out completes; CloseDialog does nothing
    /// while it is false.
    /// </summary>
    private bool isShowDialogEnd;

    //金币飞出的特效
    public CoinEffectMgr coinEffectMgr;

    //点击领取后的效果
    public Color finishColor;

    public TaskPanel()
    {
        UIType = EUIType.CellPanel;
    }

    private void Start()
    {
        RegistRefreshTask();
        taskButton.onClick.AddListener(OnClickTaskBtn);

        // Coins fly toward MainPanel's coin icon only if MainPanel is showing when this panel
        // starts.
        var mainPanel = MonoSingleton<UIManager>.Instance.GetShowUI("MainPanel") as MainPanel;
        if (mainPanel != null)
        {
            coinEffectMgr.targetPos = mainPanel.coin.transform;
        }

        // One CoinParent under the root canvas is shared: an existing one is reused, or else one
        // is created with a RectTransform. Either way it is reset to unit scale, parented to the
        // canvas, and given this panel's world position as its anchored position.
        var canvas = transform.root;
        var go = canvas.transform.Find("CoinParent");
        if (go == null)
        {
            var coinParent = new GameObject("CoinParent");
            coinParent.AddComponent<RectTransform>();
            coinParent.transform.SetAsLastSibling();
            go = coinParent.transform;
        }

        go.GetComponent<RectTransform>().localScale = Vector3.one;
        go.localScale = Vector3.one;
        go.SetParent(canvas.transform);
        go.GetComponent<RectTransform>().anchoredPosition = transform.position;
    }


    void PlayCoinEffect()
    {
        coinEffectMgr.StartEffect();
    }

    void Update()
    {
    }

    void RegistRefreshTask()
    {
        Singleton<MsgCenter>.Instance.Register(MsgType.FinishTask, OnFinishTask);
        Singleton<MsgCenter>.Instance.Register<int>(MsgType.SpendMoney, OnMoneySpend);
        //任务开始进度条回复空
        Singleton<MsgCenter>.Instance.Register(MsgType.NtfTaskProcess, OnRefreshTask);
    }

    private void OnMoneySpend(int v)
    {
        // Spending only changes the shown progress for gold-spend tasks, so other task types skip
        // the refresh.
        if (Singleton<TaskInterface>.Instance.IsCurTaskType(TaskType.GoldSpend))
        {
            SetTaskInfo();
        }
    }

    private void OnRefreshTask()
    {
        SetTaskInfo();
    }

    private void OnFinishTask()
    {
        SetTaskInfo();
    }

    public override void OnEnter<T>(T param)
    {
        SetTaskInfo();
    }

    private void OnClickTaskBtn()
    {
        var info = Singleton<Runtime.Modules.TaskModel>.Instance.GetTaskProgressInfo(taskId);
        if (!info.canFinished)
        {
            MonoSingleton<UIManager>.Instance.ShowUI<int>("TaskDetailPanel", taskId);
            AudioManager.Instance.PlayUIClick();
            return;
        }

        // The reward is read before the command runs, so the float text shows this task's amount
        // even after the FinishTask refresh in the callback may have changed taskId.
        int reward = Singleton<MainTaskTable>.Instance.GetTbInt(taskId.ToString(), "reward");
        //完成当前任务，并且领金币
        Singleton<CommandManager>.Instance.Execute(new FinishTaskCmd(), taskId, () =>
        {
            Singleton<MsgCenter>.Instance.Send(MsgType.FinishTask);
            AudioManager.Instance.PlayGetCoinSound();

            PlayCoinEffect();

            //金币飘字特效
            floatGoldInfo.Float(reward);
        });
    }


    public void SetTaskInfo()
    {
        // With no current task left, the button is hidden and nothing else is updated.
        var isCurTaskFinished = Singleton<Runtime.Modules.TaskModel>.Instance.IsCurTaskFinished();
        if (isCurTaskFinished)
        {
            taskButton.gameObject.SetActive(false);
            return;
        }

        taskId = Singleton<Runtime.Modules.TaskModel>.Instance.GetCurTaskId();
        taskInfoText.GetComponent<TaskInfoObj>().SetTaskId(taskId);
        var info = Singleton<Runtime.Modules.TaskModel>.Instance.GetTaskProgressInfo(taskId);
        var isFinish = info.canFinished;
        var progress = info.progressString;
        string desc = Singleton<MainTaskTable>.Instance.GetTbStr(taskId.ToString(), "desc");
        // {0} in the table description is replaced by the target, then the model's progress string
        // is appended.
        desc = string.Format(desc, info.target);
        taskInfoText.text = desc + progress;

        taskInfoText.color = isFinish ? finishColor : Color.white;

        if (isFinish)
        {
            unFinishIco.gameObject.SetActive(false);
            finishIco.gameObject.SetActive(true);
        }
        else
        {
            unFinishIco.gameObject.SetActive(true);
            finishIco.gameObject.SetActive(false);
        }

        // Example: current 4 of target 8 fills half the bar.
        bar.fillAmount = 1.0f * info.current / info.target;
        // A just-begun task keeps the text unclickable and plays the dialog; OnHeadHide sets
        // clickability afterwards.
        if (Singleton<TaskModel>.Instance.IsCurTaskBegin())
        {
            taskInfoText.GetComponent<TaskInfoObj>().CanClick = false;
            StartCoroutine(ShowDialogIE());
        }
        else
        {
            taskInfoText.GetComponent<TaskInfoObj>().CanClick = isFinish;
        }
    }

    private IEnumerator ShowDialogIE()
    {
        yield return null;
        ShowDialog();
    }

    public void ShowDialog()
    {
        DialogObject.DOKill();
        // The task is moved to the running state through the command; its completion callback does
        // nothing.
        Singleton<CommandManager>.Instance.Execute<int>(new ChangeTaskStateToRunningCmd(), taskId, () => { });
        // Example: a dialog first found at (1, 2, 0) keeps that as its shown position and hides at
        // (4, 2, 0), 3 units to the right.
        if (defaultPos.Equals(Vector3.zero))
        {
            defaultPos = DialogObject.position;
            hidePos = new Vector3(defaultPos.x + 3f, defaultPos.y, defaultPos.z);
        }

        // The head always restarts from the hidden spot, and DOKill above stops any slide still
        // running, so repeated calls replay from the start.
        DialogObject.position = hidePos;
        DialogObject.gameObject.SetActive(false);

        if (DialogObject.gameObject.activeSelf)
        {
            return;
        }

        DialogObject.gameObject.SetActive(true);
        DialogBorder.gameObject.SetActive(false);
        AudioManager.Instance.PlayBigTuk();
        DialogObject.DOMove(defaultPos, headMoveTime).OnComplete(OnHeadMoveEnd);
    }

    void OnHeadMoveEnd()
    {
        isShowDialogEnd = true;
        DialogBorder.gameObject.SetActive(true);
        dialogText.text = Singleton<MainTaskTable>.Instance.GetTbStr(taskId.ToString(), "dialog");
        StartCoroutine(ShowDialogTimer());
    }

    IEnumerator ShowDialogTimer()
    {
        // The line stays up for 1.5 seconds before the head slides back out.
        yield return new WaitForSeconds(1.5f);
        CloseDialog();
    }

    private void CloseDialog()
    {
        if (!isShowDialogEnd)
        {
            return;
        }

        DialogObject.DOMove(hidePos, headMoveTime).OnComplete(OnHeadHide);
        DialogBorder.gameObject.SetActive(false);
    }


    public void OnPointerClick(PointerEventData eventData)
    {
    }

    private void OnHeadHide()
    {
        isShowDialogEnd = false;
        DialogObject.gameObject.SetActive(false);
        // The task text claims a finished task only after the dialog is gone.
        taskInfoText.GetComponent<TaskInfoObj>().CanClick = Singleton<TaskModel>.Instance.GetTaskProgressInfo(taskId).canFinished;
    }
}
