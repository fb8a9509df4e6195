/*
 * When the scene object starts, it reads the current task: a task in Begin gets its info set and a
 * dialog shown, a running task only gets its info set, and a finished task gets neither.
 */
using UnityEngine;
using Runtime.Modules;

namespace Runtime.Objects
{
    /// <summary>
    /// 任务对象
    /// </summary>
    public class TaskObject : MonoBehaviour
    {
        // Start is called before the first frame update
        void Start()
        {
            int taskId = Singleton<TaskModel>.Instance.GetCurTaskId();
            if (Singleton<TaskModel>.Instance.IsCurTaskBegin())
            {
                SetTaskInfo(taskId);

                ShowDialog(taskId);
            }
            else if (Singleton<TaskModel>.Instance.IsCurTaskRunning())
            {
                SetTaskInfo(taskId);
            }
        }

        public void ShowTaskDetailInfo(int taskId)
        {
        }
        public void SetTaskInfo(int taskId)
        {
        }

        public void ShowDialog(int taskId)
        {
        }
    }
}
