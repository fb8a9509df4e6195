/*
 * Upgrades one processing station by a level, paid with money.
 */
using System.Collections.Generic;
using Project.Framework.Runtime;
using Runtime.Modules;

namespace Runtime.Commands
{
    public class UpgradeProcessStationCmd : ICommand<List<int>>
    {
        public bool Do(List<int> data)
        {
            // data must hold at least three values: factory id, line id and process id, in that
            // order.
            var factoryId = data[0];
            var lineId = data[1];
            var processId = data[2];
            
            // The cost comes from the current level, read before the upgrade.
            var cost = CalCost(factoryId, lineId, processId);
            // Equal funds are enough. For example, with a cost of 100 and money of 100, the
            // upgrade goes ahead.
            if (cost > UserModel.Instance.GetMoney())
            {
                return false;
            }
            // Money is taken before the level is raised.
            UserModel.Instance.UseMoney(cost);
            
            FactoryModel.Instance.LvUpProcessStation(factoryId, lineId, processId);
            
            TaskRecordModel.Instance.AddStationLvUp(1);
            return true;
        }

        private int CalCost(int factoryId, int lineId, int processId)
        {
            var curLv = FactoryModel.Instance.GetProcessStationLv(factoryId, lineId, processId);
            return FactoryInterface.Instance.CalProcessStationUpgradeCost(processId, curLv);
        }
    }
}
