/*
 * Two money progress checks that ignore param: one compares coins earned by selling, read from
 * RecordModel.GoldEarnBySell, and the other compares RecordModel.GoldSpend with the target.
 */
using Runtime.Modules;

namespace Runtime.Modules.Task
{
    /// <summary>
    /// 赚取货币的进度
    /// </summary>
    public struct EarnMoneyProgressStruct : IGetTaskProgress
    {
        public TaskProgress GetProgress(string param, int value)
        {
            //获取当前赚的钱
            int nowNumber = RecordModel.Instance.GoldEarnBySell;
            return TaskInterface.Instance.CreateTaskProgress(nowNumber >= value,
                nowNumber, value);
        }
    }

    /// <summary>
    /// 花费货币的进度 主线榜单任务
    /// </summary>
    public struct GoldSpendProgress : IGetTaskProgress
    {
        public TaskProgress GetProgress(string param, int value)
        {
            // The task can finish once total spending reaches value, e.g. 300 spent of 500 gives
            // [300/500].
            int nowNumber = RecordModel.Instance.GoldSpend;
            return TaskInterface.Instance.CreateTaskProgress(nowNumber >= value,
                nowNumber, value);
        }
    }
}
