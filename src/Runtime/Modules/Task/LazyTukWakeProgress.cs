/*
 * Compares TaskRecordModel.LazyTukWake with value; param is unused, and an equal count already
 * allows finishing.
 */
using Runtime.Modules;

namespace Runtime.Modules.Task
{
    public struct LazyTukWakeProgress : IGetTaskProgress
    {
        public TaskProgress GetProgress(string param, int value)
        {
            int nowNumber = TaskRecordModel.Instance.LazyTukWake;
            return TaskInterface.Instance.CreateTaskProgress(nowNumber >= value,
                nowNumber, value);
        }
    }
}
