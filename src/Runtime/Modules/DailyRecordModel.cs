/*
 * Keeps per-day counters for how many times the car has run and how many runs are needed, stamped
 * with the date they belong to. Every read and add first compares the stored date string with
 * today's. On a mismatch it replaces ExData with fresh defaults and saves, so the counters roll
 * over on the first access of a new day rather than at midnight. Each change is then persisted
 * with Save.
 */
namespace Runtime.Modules {
	/// <summary>
	/// A fresh instance is the start-of-day state: zero runs, and the configured initial number of
	/// runs needed.
	/// </summary>
	public class DailyRecordDataEx
	{
		// 小车运行次数
		public int CarRunTimes;
		// 需要运行的次数
		public int NeedCarRunTimes = GlobalConfig.FeverInitCarNum;
		public DailyRecordDataEx()
		{
		}
	}

	public class DailyRecordData : IModelData
	{
		// 记录日期
		public string RecordDate = "";
		
		public DailyRecordDataEx ExData = new DailyRecordDataEx();
	}
	public class DailyRecordModel: BaseModel<DailyRecordModel, DailyRecordData>
    {
        public DailyRecordModel()
        {
	        dataName = "DailyRecord";
        }
        
        /// <summary>
        /// 重置统计数据
        /// </summary>
        private void _ResetRecords()
        {
	        data.RecordDate = _GetCurDateString();
	        data.ExData = new DailyRecordDataEx();
        }
        
        /// <summary>
        /// 跨天重置统计数据
        /// </summary>
        private void _ResetRecordOnNextDay()
        {
	        //是否需要重置收益统计数据
	        bool isToday = CheckDailyRecordValid(data.RecordDate);

	        // An empty RecordDate, the default for new data, never equals today's string, so the
	        // first access after creating the data resets it and saves.
	        if (!isToday)
	        {
		        UnityEngine.Debug.Log("需要重置");
		        //重置统计数据
		        _ResetRecords();

		        Save();
	        }

        }

        /// <summary>
        /// Month and day are not zero-padded; for example, month 3 and day 5 end in "-3-5". Only
        /// equality is checked, so the format just has to stay the same between calls.
        /// </summary>
        private string _GetCurDateString()
        {
	        int year = System.DateTime.Now.Year;
	        int month = System.DateTime.Now.Month;
	        int day = System.DateTime.Now.Day;
	        return $"{year}-{month}-{day}";
        }
        
        /// <summary>
        /// 是否是今天
        /// </summary>
        /// <param name="dateTime"></param>
        private bool CheckDailyRecordValid(string dateTime)
        {
	        if (_GetCurDateString().Equals(dateTime))
	        {
		        return true;
	        }

	        return false;
        }


        /// <summary>
        /// 增加小车的运行次数(默认一次10分钟)
        /// </summary>
        /// <param name="count"></param>
        public void AddCarRunTimes(int count)
        {
	        _ResetRecordOnNextDay();
	        data.ExData.CarRunTimes += count;
	        // Listeners are notified before the save, so they already see the new count in memory.
	        MsgCenter.Instance.Send(MsgType.CarRunTimesChange);
	        Save();
        }

        /// <summary>
        /// 获取小车运行次数
        /// </summary>
        /// <returns></returns>
        public int GetCarRunTimes()
        {
	        _ResetRecordOnNextDay();
	        return data.ExData.CarRunTimes;
        }

        /// <summary>
        /// 获取需要运行的次数
        /// </summary>
        public int GetNeedCarRunTimes()
        {
	        _ResetRecordOnNextDay();
	        return data.ExData.NeedCarRunTimes;
        }

        private void _Add(ref int value1, int value2)
        {
	        value1 = value1 + value2;
	        Save();
        }
        
        /// <summary>
        /// 修改需要运行的次数
        /// </summary>
        public void AddNeedCarRunTimes(int times)
        {
	        // A new day's reset comes first, so the change is kept for that day.
	        _ResetRecordOnNextDay();
	        data.ExData.NeedCarRunTimes += times;
	        Save();
        }

        /// <summary>
        /// 清空运行的次数
        /// </summary>
        public void ClearCarRunTimes()
        {
	        // Unlike the other members, this does not check for a new day first, so the stored
	        // date is left as it is.
	        data.ExData.CarRunTimes = 0;
	        Save();
        }
    }
}
