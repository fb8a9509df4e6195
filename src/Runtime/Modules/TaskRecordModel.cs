/*
 * Stores counters that measure progress toward the current task: cars per factory and line,
 * products by id, station level-ups, lazy wake-ups, fever counts and master skill uses. It listens
 * for OnTaskBegin, looks up the new task's type through TaskModel's map, and resets the counter
 * that type measures, so progress counts from the start of that task. Other code raises the
 * counters through the Add methods, and each change is saved.
 */
using System.Collections.Generic;
using UnityEngine.Events;

namespace Runtime.Modules
{
    public class TaskRecordData: IModelData
    {
        // key = {工厂id}_{航道id} 仅支持单一航道的情况，不然就要喊SB了
        public Dictionary<string, int> carNumberDic = new Dictionary<string, int>();
        // productid （不按航道记录了）
        public Dictionary<int, int> productNumberDic = new Dictionary<int, int>();
        // int: 满级机械臂个数
        public Dictionary<string, int> stationLvUpDic = new Dictionary<string, int>();
        // lazyTuk被喊醒次数
        public int lazyTukWake;
        // fever次数
        public int feverNumber;
        // 主动技能使用次数
        public int masterSkillNumber;
        // 总的机械臂等级
        public int stationLvUp; // 总等级

    }
    public class TaskRecordModel: BaseModel<TaskRecordModel, TaskRecordData>
    {
        public TaskRecordModel()
        {
            dataName = "TaskRecord";
            MsgCenter.Instance.Register<int>(MsgType.OnTaskBegin, OnTaskBegin);
        }

        private void OnTaskBegin(int taskId)
        {
            string taskType = MainTaskTable.Instance.GetTbStr(taskId.ToString(), "taskType");
            // Types not listed here, such as GoldEarn or the upgrade counts, keep no counter in
            // this class and are left untouched. A type string missing from the map makes the
            // indexer throw.
            switch (Singleton<TaskModel>.Instance.TaskTypeMap[taskType])
            {
                case TaskType.StationLvUp:
                    // 初始化机械臂升级任务
                    InitStationLvUp();
                    break;
                case TaskType.ProductNumber:
                    InitProductNumber();
                    break;
                case TaskType.CarNumber:
                    // 重置小车数量
                    InitCarNumber();
                    break;
                case TaskType.LazyTukWake:
                    // lazyTuk
                    InitLazyTukWake();
                    break;
                case TaskType.FeverNumber:
                    // 狂暴
                    InitFeverNumber();
                    break;
                case TaskType.MasterSkillNumber:
                    // 大师技能
                    InitMasterSkillNumber();
                    break;
            }
        }
        
        /// <summary>
        /// Returns the total added since the last InitStationLvUp; stationLvUpDic is not read here.
        /// </summary>
        public int GetStationLvCount()
        {
            return data.stationLvUp;
        }


        void InitLazyTukWake()
        {
            data.lazyTukWake = 0;
            Save();
        }

        public void AddLazyTukWake(int number)
        {
            data.lazyTukWake += number;
            Save();
        }

        public int LazyTukWake => data.lazyTukWake;


        /// <summary>
        /// 初始化所有产品数量统计，当Task开始的时候
        /// </summary>
        void InitProductNumber()
        {
            // Clears every product id, not only the one the new task measures.
            data.productNumberDic.Clear();
            Save();
        }

        /// <summary>
        /// 增加产品数量
        /// </summary>
        /// <param name="productId"></param>
        /// <param name="number"></param>
        public void AddProductNumber(int productId, int number)
        {
            // The first use of a product id seeds 0 before adding; for example, adding 3 to a new
            // id stores 3.
            if (!data.productNumberDic.ContainsKey(productId))
            {
                data.productNumberDic[productId] = 0;
            }
            data.productNumberDic[productId] += number;
            Save();
        }

        /// <summary>
        /// 查询产品数量
        /// </summary>
        /// <param name="productId"></param>
        /// <returns></returns>
        public int GetProductNumber(int productId)
        {
            // An unknown id is inserted with 0 in memory but not saved, so reads never fail on a
            // missing key.
            if (!data.productNumberDic.ContainsKey(productId))
            {
                data.productNumberDic[productId] = 0;
            }

            return data.productNumberDic[productId];
        }


        /// <summary>
        /// 初始化机械臂升级，当Task开始的时候
        /// </summary>
        public void InitStationLvUp()
        {
            data.stationLvUp = 0;
            Save();
        }

        /// <summary>
        /// 升级当前机械臂，当机械臂升级的时候
        /// </summary>
        /// <param name="number"> 服务器只会传只，不会计算 </param>
        public void AddStationLvUp(int number)
        {
            // Adds the number passed in as it is, with no level arithmetic. For example, three
            // level-ups arriving as 1 each give 3 after InitStationLvUp.
            data.stationLvUp += number;
            Save();
        }

        /// <summary>
        /// 初始化统计小车跑次数，当Task开始的时候
        /// </summary>
        public void InitCarNumber()
        {
            data.carNumberDic.Clear();
            Save();
        }

        public void AddCarNumber(int factoryId, int lineId, int number)
        {
            var key = $"{factoryId}_{lineId}";
            if (!data.carNumberDic.ContainsKey(key))
            {
                data.carNumberDic[key] = 0;
            }
            data.carNumberDic[key] += number;
            Save();
        }


        public int GetCarNumber(int factoryId, int lineId)
        {
            var key = $"{factoryId}_{lineId}";
            if (!data.carNumberDic.ContainsKey(key))
            {
                data.carNumberDic[key] = 0;
            }

            return data.carNumberDic[key];
        }

        public void InitFeverNumber()
        {
            // The fever and master skill counters follow the same pattern: they are reset to 0
            // when a matching task begins, then raised by the amounts passed in.
            data.feverNumber = 0;
            Save();
        }

        public void AddFeverNumber(int number)
        {
            data.feverNumber += number;
            Save();
        }

        public int GetFeverNumber()
        {
            return data.feverNumber;
        }

        public void InitMasterSkillNumber()
        {
            data.masterSkillNumber = 0;
            Save();
        }

        public void AddMasterSkillNumber(int number)
        {
            data.masterSkillNumber += number;
            Save();
        }
        public int MasterSkillNumber => data.masterSkillNumber;
    }
}
