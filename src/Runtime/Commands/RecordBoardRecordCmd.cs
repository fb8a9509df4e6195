using System.Collections.Generic;
using Runtime.Modules;

namespace Runtime.Commands
{
    /// <summary>
    /// Expects data in the order [factoryId, lineId, number]; a shorter list throws.
    /// </summary>
    public class RecordBoardRecordCmd : ICommand<List<int>>
    {
        public bool Do(List<int> data)
        {
            int factoryId = data[0];
            int lineId = data[1];
            int number = data[2];
            RecordModel.Instance.RecordBoardRecord(factoryId, lineId, number);
            return true;
        }
    }
}
