/*
 * Holds a single linear task chain: the current task id and its state, persisted through Save.
 * Task order comes from the nextTask column of MainTaskTable, where 0 ends the chain. FinishTask
 * moves to the next task in the Begin state and sends OnTaskBegin, or marks the last task
 * Finished. When data loads, InitTask advances past a task left Finished if the table now lists a
 * next task. The class also maps taskType strings from the table to TaskType values for progress
 * queries.
 */
using System.Collections.Generic;
using Runtime.Modules.Task;

namespace Runtime.Modules
{
    public class TaskData: IModelData
    {
        // 仅支持线性任务
        public int taskId = GlobalConfig.InitTaskId;
        public TaskState taskState;
    }
    public class TaskModel: BaseModel<TaskModel, TaskData>
    {

        /// <summary>
        /// The field is readonly, so the map itself is never replaced. InitTaskTypeMap clears and
        /// refills it, and Dictionary.Add would throw if the same key were added twice in one fill.
        /// </summary>
        readonly Dictionary<string, TaskType> taskTypeMap = new Dictionary<string, TaskType>();
        public Dictionary<string, TaskType> TaskTypeMap => taskTypeMap;

        public TaskModel()
        {
            dataName = "Task";
            // The map is filled in the constructor, so other models, such as the OnTaskBegin
            // handler in TaskRecordModel, can look up types without extra setup.
            InitTaskTypeMap();
        }

        protected override void OnInitData()
        {
            // 检查是否有task已经完成，如果有的话，检查connectionTask，设置到一个新task;
            InitTask();
        }

        public void InitTaskTypeMap()
        {
            taskTypeMap.Clear();
            // 传送带升级
            taskTypeMap.Add("LvUpProcess", TaskType.LvUpProcess);
            // 所有工厂机械手升级次数
            taskTypeMap.Add("MSLv", TaskType.MSLV);
            // 所有工厂准备线升级次数
            taskTypeMap.Add("PrSLv", TaskType.PrSLV);
            // 所有工厂传送带升级次数
            taskTypeMap.Add("TSLv", TaskType.TSLV);
            // 所有工厂打包线升级次数
            taskTypeMap.Add("PaSLv", TaskType.PASLV);
            // 某个工作台等级超过多少
            taskTypeMap.Add("StationLvUp", TaskType.StationLvUp);
            // 收集金币达到数量
            taskTypeMap.Add("GoldEarn", TaskType.GoldEarn);
            // 消耗金币达到数量
            taskTypeMap.Add("GoldSpend", TaskType.GoldSpend);
            // 生产物品达到数量
            taskTypeMap.Add("ProductNumber", TaskType.ProductNumber);
            // 主路运送物品达到数量
            taskTypeMap.Add("CarNumber", TaskType.CarNumber);
            // 叫醒懒猫次数
            taskTypeMap.Add("LazyTukWake", TaskType.LazyTukWake);
            // 猫猫狂暴状态的次数
            taskTypeMap.Add("FeverNumber", TaskType.FeverNumber);
            // 主动技能使用次数
            taskTypeMap.Add("MasterSkillNumber", TaskType.MasterSkillNumber);
            // 产品曾经售价大于多少
            taskTypeMap.Add("ProductPriceRecord", TaskType.ProductPriceRecord);
            // 分支路线循环次数
            taskTypeMap.Add("BoardRecord", TaskType.BoardRecord);
        }

        // 恢复当前最新task
        public void InitTask()
        {
            int taskId = data.taskId;
            // 如果当前task是completed状态，则尝试寻找nextTask
            if(data.taskState == TaskState.Finished)    // 继续寻找下个task
            {
                int nextTaskId = MainTaskTable.Instance.GetTbInt(taskId.ToString(), "nextTask");
                // With no next task the state stays Finished. InitTask changes data without
                // calling Save, so the move is only persisted by a later Save.
                if(nextTaskId != 0)
                {
                    data.taskId = nextTaskId;
                    data.taskState = TaskState.Begin;
                }
            }
        }

        public int GetCurTaskId()
        {
            return data.taskId;
        }
        public bool IsCurTaskRunning()
        {
            return data.taskState == TaskState.Running;
        }
        public bool IsCurTaskBegin()
        {
            return data.taskState == TaskState.Begin;
        }
        public bool IsCurTaskFinished()
        {
            return data.taskState == TaskState.Finished;
        }

        public void ChangeStateRunning(int taskId)
        {
            // Calls for any task other than the current one are ignored. Repeated calls once the
            // task is running are ignored too, which skips a redundant save.
            if(data.taskId != taskId)
            {
                return;
            }
            if(data.taskState == TaskState.Running)
            {
                return;
            }
            data.taskState = TaskState.Running;
            Save();
        }

        /// <summary>
        /// 完成任务，如果有下个任务则开始下个任务，如果没有下个任务则认为是所有任务都完成
        /// </summary>
        /// <param name="taskId"></param>
        public void FinishTask(int taskId)
        {
            if(data.taskId != taskId)
            {
                return;
            }
            if(data.taskState == TaskState.Finished)
            {
                return;
            }
            // 寻找nextTask;
            int nextTaskId = MainTaskTable.Instance.GetTbInt(taskId.ToString(), "nextTask");
            // When a next task exists, the Finished state is skipped entirely. For example,
            // finishing task 3 with nextTask 4 leaves taskId 4 in Begin, so only the last task in
            // the chain is ever stored as Finished.
            if(nextTaskId != 0)
            {
                // 设置下个Task;
                SetNextTask(nextTaskId);
            }
            else
            {
                data.taskState = TaskState.Finished;
            }

            Save();
        }

        void SetNextTask(int taskId)
        {
            data.taskId = taskId;
            // 成为准备态
            data.taskState = TaskState.Begin;
            // The message is sent before FinishTask calls Save, so listeners see the new id and
            // the Begin state in memory.
            MsgCenter.Instance.Send(MsgType.OnTaskBegin, taskId);
        }

        /// <summary>
        /// 某里程碑任务进度信息
        /// </summary>
        /// <param name="taskId"></param>
        /// <returns></returns>
        public TaskProgress GetTaskProgressInfo(int taskId)
        {
            string key = taskId.ToString();
            string taskType = MainTaskTable.Instance.GetTbStr(key, "taskType");
            string taskKey = MainTaskTable.Instance.GetTbStr(key, "params");
            int taskValue = MainTaskTable.Instance.GetTbInt(key, "value");
            // The dictionary indexer throws KeyNotFoundException if the table holds a type string
            // that is not in the map.
            var t = taskTypeMap[taskType];
            return TaskInterface.Instance.GetTaskProgressInfo(t, taskKey, taskValue);
        }

    }
}
