/*
 * Task progress counting cars for one line: param "factoryId;lineId" selects it, and the task can
 * finish when TaskRecordModel's car count reaches value, e.g. 4 of 5 shows [4/5].
 */
using Runtime.Modules;

namespace Runtime.Modules.Task
{
    public struct CarNumberProgress : IGetTaskProgress
    {
        public TaskProgress GetProgress(string param, int value)
        {
            string[] strings = param.Split(';');
            //工厂
            int factoryId = System.Convert.ToInt32(strings[0]);
            //生产线 
            int lineId = System.Convert.ToInt32(strings[1]);
            int nowNumber = TaskRecordModel.Instance.GetCarNumber(factoryId, lineId);
            return TaskInterface.Instance.CreateTaskProgress(nowNumber >= value,
                nowNumber, value);
        }
    }
}
