/*
 * Dispatches task progress queries. GetTaskProgressInfo maps a task type to a progress struct,
 * which reads the relevant model and passes its number through CreateTaskProgress. The result is a
 * TaskProgress with a finishable flag, current and target numbers and a bracketed progress string.
 * IsCurTaskType checks the current task's type by reading its taskType text from MainTaskTable and
 * mapping it through TaskModel.TaskTypeMap.
 */
using Project.Framework;
using UnityEngine;

namespace Runtime.Modules.Task
{
    /// <summary>
    /// 获取任务进度的接口
    /// </summary>
    public class TaskInterface : Singleton<TaskInterface>
    {
        public TaskProgress GetTaskProgressInfo(TaskType taskType, string param, int value)
        {
            // Each case builds a fresh progress struct; the structs hold no fields, so nothing
            // carries over between calls.
            switch (taskType)
            {
                case TaskType.MSLV:
                    MaterialStationLvProgress materialStationLvProgress = new MaterialStationLvProgress();
                    return materialStationLvProgress.GetProgress(param, value);
                case TaskType.PrSLV:
                    ProcessStationLvProgress processStationLvProgress = new ProcessStationLvProgress();
                    return processStationLvProgress.GetProgress(param, value);
                case TaskType.TSLV:
                    TransStationLvProgress transStationLvProgress = new TransStationLvProgress();
                    return transStationLvProgress.GetProgress(param, value);
                case TaskType.PASLV:
                    PackStationLvProgress packStationLvProgress = new PackStationLvProgress();
                    return packStationLvProgress.GetProgress(param, value);
                case TaskType.StationLvUp:
                    StationLvUpProgress stationLvUpProgress = new StationLvUpProgress();
                    return stationLvUpProgress.GetProgress(param, value);
                case TaskType.GoldEarn:
                    EarnMoneyProgressStruct earnMoneyProgressStruct = new EarnMoneyProgressStruct();
                    return earnMoneyProgressStruct.GetProgress(param, value);
                case TaskType.GoldSpend:
                    GoldSpendProgress goldSpendProgress = new GoldSpendProgress();
                    return goldSpendProgress.GetProgress(param, value);
                case TaskType.ProductNumber:
                    ProductNumberProgress productNumberProgress = new ProductNumberProgress();
                    return productNumberProgress.GetProgress(param, value);
                case TaskType.CarNumber:
                    CarNumberProgress carNumberProgress = new CarNumberProgress();
                    return carNumberProgress.GetProgress(param, value);
                case TaskType.LazyTukWake:
                    LazyTukWakeProgress lazyTukWakeProgress = new LazyTukWakeProgress();
                    return lazyTukWakeProgress.GetProgress(param, value);
                case TaskType.FeverNumber:
                    FeverNumberProgress feverNumberProgress = new FeverNumberProgress();
                    return feverNumberProgress.GetProgress(param, value);
                case TaskType.MasterSkillNumber:
                    MasterSkillNumberProgress masterSkillNumberProgress = new MasterSkillNumberProgress();
                    return masterSkillNumberProgress.GetProgress(param, value);
                case TaskType.ProductPriceRecord:
                    ProductPriceRecordProgress productPriceRecordProgress = new ProductPriceRecordProgress();
                    return productPriceRecordProgress.GetProgress(param, value);
                case TaskType.BoardRecord:
                    BoardRecordProgress boardRecordProgress = new BoardRecordProgress();
                    return boardRecordProgress.GetProgress(param, value);
                // A task type with no case falls through to a newly constructed TaskProgress
                // rather than a computed one.
                default:
                    break;
            }

            return new TaskProgress();
        }
        
        //创建一个任务进度的方法
        public TaskProgress CreateTaskProgress(bool canFinish, int current, int target)
        {
            TaskProgress taskProgress = new TaskProgress();
            // The string shows current over target, e.g. current 3 and target 10 give "[3/10]";
            // canFinish is taken as given, not recomputed from the two numbers.
            string progressString = string.Format("[{0}/{1}]", current, target);
            taskProgress.canFinished = canFinish;
            taskProgress.progressString = progressString;
            taskProgress.target = target;
            taskProgress.current = current;
            return taskProgress;
        }

        public bool IsCurTaskType(TaskType taskType)
        {
            int curTask = TaskModel.Instance.GetCurTaskId();
            bool finish = TaskModel.Instance.IsCurTaskFinished();
            // Returns false when there is no current task, shown by id 0, or when the current task
            // is already finished.
            if (curTask != 0 && !finish)
            {
                string type = MainTaskTable.Instance.GetTbStr(curTask.ToString(), "taskType");

                // The taskType text from MainTaskTable is converted through TaskModel.TaskTypeMap
                // before the comparison.
                return TaskModel.Instance.TaskTypeMap[type].Equals(taskType);
            }

            return false;
        }
    }
}
