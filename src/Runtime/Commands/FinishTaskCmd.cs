/*
 * Finishes a task only when its progress says it can be finished, then pays the coins read from
 * the task table's reward column; otherwise it returns false and changes nothing.
 */
using Runtime.Modules;
using UnityEngine;

namespace Runtime.Commands
{
    public class FinishTaskCmd : ICommand<int>
    {
        public bool Do(int taskId)
        {
            if (!TaskModel.Instance.GetTaskProgressInfo(taskId).canFinished)
            {
                Debug.Log("不能完成");
                return false;
            }

            TaskModel.Instance.FinishTask(taskId);
            int reward = Project.Framework.Singleton<MainTaskTable>.Instance.GetTbInt(taskId.ToString(), "reward");
            UserModel.Instance.AddMoney(reward);
            return true;
        }
    }
}
