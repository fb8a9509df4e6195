/*
 * Starts a fever: the day's car run count is reset, the configured fever runs are added, and one
 * fever counts toward tasks.
 */
using Project.Framework.Runtime;
using Runtime.Modules;

namespace Runtime.Commands
{
    public class UseGlobalSkillCmd : ICommand
    {
        public bool Do()
        {
            // 让日记录归零
            DailyRecordModel.Instance.ClearCarRunTimes();
            // 更新次数
            DailyRecordModel.Instance.AddNeedCarRunTimes(GlobalConfig.FeverCarAdd);
            // 对任务系统累加
            TaskRecordModel.Instance.AddFeverNumber(1);

            return true;
        }
    }
}
