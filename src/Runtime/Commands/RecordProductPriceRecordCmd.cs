using System.Collections.Generic;
using Runtime.Modules;

namespace Runtime.Commands
{
    /// <summary>
    /// Expects data in the order [boardRecordId, carId, productId, number].
    /// </summary>
    public class RecordProductPriceRecordCmd : ICommand<List<int>>
    {
        public bool Do(List<int> data)
        {
            int boardRecordId = data[0];
            int carId = data[1];
            int productId = data[2];
            int number = data[3];
            RecordModel.Instance.RecordProductPriceRecord(boardRecordId, carId, productId, number);

            return true;
        }
    }
}
