/*
 * Handles a truck sale with param [factoryId, lineId, money]: it credits the money, counts one car
 * run daily and per line, and adds the money to sell earnings.
 */
using System.Collections.Generic;
using Runtime.Modules;

namespace Runtime.Commands
{
    public class TruckGetMoneyCmd : ICommand<List<int>>
    {
        public bool Do(List<int> param)
        {
            int factoryId = param[0];
            int lineId = param[1];
            int money = param[2];
            UserModel.Instance.AddMoney(money);
            DailyRecordModel.Instance.AddCarRunTimes(1);
            TaskRecordModel.Instance.AddCarNumber(factoryId, lineId, 1);
            RecordModel.Instance.RecordGoldEarnBySell(money);
            return true;
        }
    }
}
