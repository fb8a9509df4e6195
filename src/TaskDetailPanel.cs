/*
 * Detail popup for one task. OnEnter takes the task ID and arms a half-second close delay. Each
 * frame, Update spins the light graphic and redraws reward, description and progress from the task
 * table and task model, so changes show while the popup is open. A mouse release after the delay
 * closes it.
 */
using System;
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TaskDetailPanel : BaseUI
{
    public TextMeshProUGUI goldText;
    public TextMeshProUGUI taskInfo;

    public Image bar;
    public RectTransform light;
    public float rotateSpeed = 0.2f;

    int taskId;

    private bool canClose;

    public TaskDetailPanel()
    {
        UIType = EUIType.MessageBox;
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    private void ShowInfo()
    {
        int reward = Singleton<MainTaskTable>.Instance.GetTbInt(taskId.ToString(), "reward");
        goldText.text = reward.ToString();
        string desc = Singleton<MainTaskTable>.Instance.GetTbStr(taskId.ToString(), "desc");
        var taskProgressInfo = Singleton<Runtime.Modules.TaskModel>.Instance.GetTaskProgressInfo(taskId);
        int current = taskProgressInfo.current;
        int target = taskProgressInfo.target;
        // A zero target gives a float division result of NaN or infinity
        // rather than an exception.
        bar.fillAmount = 1.0f * current / target;
        // With a description containing {0}, target 10 and current 3, {0} becomes 10, " [3/10]" is
        // appended, and the bar above sits at 0.3.
        desc = string.Format(desc, target) + string.Format(" [{0}/{1}]", current, target);
        taskInfo.text = desc;
    }

    public override void OnEnter<T>(T param)
    {
        taskId = Convert.ToInt32(param);
        canClose = false;
        // Mouse releases are ignored until this 0.5 s wait ends, so a release just after opening
        // does not close the popup at once.
        StartCoroutine(CanClose());
    }

    private IEnumerator CanClose()
    {
        yield return new WaitForSeconds(0.5f);
        canClose = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonUp(0) && canClose)
        {
            MonoSingleton<UIManager>.Instance.CloseUI("TaskDetailPanel");
            return;
        }

        // Rotation is per frame, not per second: 60 frames at 0.2 turn the light 12 degrees.
        light.Rotate(-Vector3.forward * rotateSpeed);
        ShowInfo();
    }
}
