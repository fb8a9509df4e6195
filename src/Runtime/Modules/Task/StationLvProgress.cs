/*
 * Task progress checks for station levels. The per-station checks parse param as
 * "factoryId;lineId", plus a process station id for process stations, then read the current level
 * from FactoryModel and compare it with value. StationLvUpProgress ignores param and compares the
 * station upgrade count kept by TaskRecordModel. Each builds its result with
 * TaskInterface.CreateTaskProgress.
 */
using Runtime.Modules;

namespace Runtime.Modules.Task
{
    /// <summary>
    /// 获取原料站等级进度
    /// </summary>
    public struct MaterialStationLvProgress : IGetTaskProgress
    {
        public TaskProgress GetProgress(string param, int value)
        {
            string[] strings = param.Split(';');
            //工厂
            int factoryId = System.Convert.ToInt32(strings[0]);
            //生产线 
            int lineId = System.Convert.ToInt32(strings[1]);
            // GetMaterialStationLv dereferences the line data, so a param naming a factory or line
            // not yet added throws instead of reporting 0.
            int nowLv = FactoryModel.Instance.GetMaterialStationLv(factoryId, lineId);
            return TaskInterface.Instance.CreateTaskProgress(nowLv >= value,
                nowLv, value);
        }
    }

    //获取装车点等级进度
    public struct TransStationLvProgress : IGetTaskProgress
    {
        public TaskProgress GetProgress(string param, int value)
        {
            string[] strings = param.Split(';');
            //工厂
            int factoryId = System.Convert.ToInt32(strings[0]);
            //生产线 
            int lineId = System.Convert.ToInt32(strings[1]);
            int nowLv = FactoryModel.Instance.GetTransStationLv(factoryId, lineId);
            return TaskInterface.Instance.CreateTaskProgress(nowLv >= value,
                nowLv, value);
        }
    }

    //获取打包站等级进度
    public struct PackStationLvProgress : IGetTaskProgress
    {
        public TaskProgress GetProgress(string param, int value)
        {
            string[] strings = param.Split(';');
            //工厂
            int factoryId = System.Convert.ToInt32(strings[0]);
            //生产线 
            int lineId = System.Convert.ToInt32(strings[1]);

            int nowLv = FactoryModel.Instance.GetBoxStationLv(factoryId, lineId);

            return TaskInterface.Instance.CreateTaskProgress(nowLv >= value,
                nowLv, value);
        }
    }

    //获取加工站等级进度
    public struct ProcessStationLvProgress : IGetTaskProgress
    {
        public TaskProgress GetProgress(string param, int value)
        {
            string[] strings = param.Split(';');
            //工厂
            int factoryId = System.Convert.ToInt32(strings[0]);
            //生产线 
            int lineId = System.Convert.ToInt32(strings[1]);
            int processId = System.Convert.ToInt32(strings[2]);

            // A process station missing from the line reads as -1 and a locked one as 0, so they
            // show as [-1/value] or [0/value] and cannot finish for a positive value.
            int nowLv = FactoryModel.Instance.GetProcessStationLv(factoryId, lineId, processId);

            return TaskInterface.Instance.CreateTaskProgress(nowLv >= value,
                nowLv, value);
        }
    }

    /// <summary>
    /// 任意工位等级任务
    /// </summary>
    public struct StationLvUpProgress : IGetTaskProgress
    {
        public TaskProgress GetProgress(string param, int value)
        {
            // For example, a count of 3 against value 5 gives [3/5] and cannot finish yet.
            int nowTime = TaskRecordModel.Instance.GetStationLvCount();

            return TaskInterface.Instance.CreateTaskProgress(nowTime >= value, nowTime, value);
        }
    }
}
