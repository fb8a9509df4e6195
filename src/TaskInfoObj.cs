/*
 * Task entry. While CanClick is false, a click opens the task detail panel with its id. When
 * CanClick is true, a click runs FinishTaskCmd and resets CanClick at once, so the next click
 * opens the details instead. The command's callback sends ChangeToSpecialTask.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using Runtime.Commands;
using Runtime.Modules;

public class TaskInfoObj : MonoBehaviour, IPointerClickHandler
{
    private int taskId;
    public bool CanClick = false;

    public void SetTaskId(int taskId)
    {
        this.taskId = taskId;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!CanClick)
        {
            MonoSingleton<UIManager>.Instance.ShowUI("TaskDetailPanel", taskId);
        }
        else
        {
            Singleton<CommandManager>.Instance.Execute(new FinishTaskCmd(), taskId, () =>
            {
                Singleton<MsgCenter>.Instance.Send(MsgType.ChangeToSpecialTask);
            });
            CanClick = false;
        }
    }

}
