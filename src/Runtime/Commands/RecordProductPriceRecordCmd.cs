using System.Collections.Generic;
using Runtime.Modules;

namespace Runtime.Commands
{
    /// <summary>
    /// Expects data in the order [factoryId, lineId, productId, price].
    /// </summary>
    public class RecordProductPriceRecordCmd : ICommand<List<int>>
    {
        public bool Do(List<int> data)
        {
            int factoryId = data[0];
            int lineId = data[1];
            int productId = data[2];
            int price = data[3];
            RecordModel.Instance.RecordProductPriceRecord(factoryId, lineId, productId, price);

            return true;
        }
    }
}
