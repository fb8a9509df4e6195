/*
 * Compares TaskRecordModel.MasterSkillNumber with value, ignoring param; the task can finish once
 * the count is at least value.
 */
using Runtime.Modules;

namespace Runtime.Modules.Task
{
    public struct MasterSkillNumberProgress
    {
        public TaskProgress GetProgress(string param, int value)
        {
            int nowNumber = TaskRecordModel.Instance.MasterSkillNumber;
            return TaskInterface.Instance.CreateTaskProgress(nowNumber >= value,
                nowNumber, value);
        }
    }
}
