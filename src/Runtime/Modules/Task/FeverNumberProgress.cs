/*
 * Compares TaskRecordModel's fever count with value, ignoring param; the task can finish once the
 * count reaches value.
 */
using Runtime.Modules;

namespace Runtime.Modules.Task
{
    public struct FeverNumberProgress
    {
        public TaskProgress GetProgress(string  param, int value)
        {
            int nowNumber = TaskRecordModel.Instance.GetFeverNumber();
            return TaskInterface.Instance.CreateTaskProgress(nowNumber >= value,
                nowNumber, value);
        }
    }
}
