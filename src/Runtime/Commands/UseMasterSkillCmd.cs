/*
 * Records one master skill use for tasks and in the general record.
 */
using Project.Framework.Runtime;
using Runtime.Modules;

namespace Runtime.Commands
{
    public class UseMasterSkillCmd : ICommand
    {
        public bool Do()
        {
            // 任务记录，记录
            TaskRecordModel.Instance.AddMasterSkillNumber(1);
            RecordModel.Instance.AddMasterSkillUseCount(1);
            // The command always reports success.
            return true;
        }
    }
}
