/*
 * Marks the given task as running in TaskModel; Do always returns true.
 */
using Runtime.Modules;

namespace Runtime.Commands
{
    public class ChangeTaskStateToRunningCmd : ICommand<int>
    {
        public bool Do(int taskId)
        {
            TaskModel.Instance.ChangeStateRunning(taskId);
            return true;
        }
    }
}
