using System.Collections.Generic;
using Runtime.Modules;

namespace Runtime.Commands
{
    /// <summary>
    /// Expects data in the order [boardRecordId, carId, number]; a shorter list throws.
    /// </summary>
    public class RecordBoardRecordCmd : ICommand<List<int>>
    {
        public bool Do(List<int> data)
        {
            int boardRecordId = data[0];
            int carId = data[1];
            int number = data[2];
            RecordModel.Instance.RecordBoardRecord(boardRecordId, carId, number);
            return true;
        }
    }
}
