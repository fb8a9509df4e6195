/*
 * Task progress for a board record: param "factoryId;lineId" picks the line, and the task can
 * finish once RecordModel's board record for it reaches value.
 */
using Runtime.Modules;

namespace Runtime.Modules.Task
{
    public struct BoardRecordProgress : IGetTaskProgress
    {
        public TaskProgress GetProgress(string param, int value)
        {
            string[] strings = param.Split(';');
            //工厂
            int factoryId = System.Convert.ToInt32(strings[0]);
            //生产线 
            int lineId = System.Convert.ToInt32(strings[1]);
            int nowNumber = RecordModel.Instance.GetBoardRecord(factoryId, lineId);
            return TaskInterface.Instance.CreateTaskProgress(nowNumber >= value,
                nowNumber, value);
        }
    }
}
