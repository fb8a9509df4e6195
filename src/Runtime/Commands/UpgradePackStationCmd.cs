using System.Collections.Generic;
using Project.Framework.Runtime;
using Runtime.Modules;

namespace Runtime.Commands
{
    /// <summary>
    /// Spends money to raise a packing station one level; data holds the factory id at index 0 and
    /// the line id at index 1.
    /// </summary>
    public class UpgradePackStationCmd : ICommand<List<int>>
    {
        public bool Do(List<int> data)
        {
            var factoryId = data[0];
            var lineId = data[1];
            var lv = FactoryModel.Instance.GetBoxStationLv(factoryId, lineId);
            // The cost is looked up by the current level before the level-up below, so it prices
            // the step from lv to lv+1.
            var cost = PackStationLvTable.Instance.GetTbInt(lv.ToString(), "cost");
            if (cost > UserModel.Instance.GetMoney())
            {
                return false;
            }
            FactoryModel.Instance.LvUpBoxStation(factoryId, lineId);
            UserModel.Instance.UseMoney(cost);
            TaskRecordModel.Instance.AddStationLvUp(1);
            return true;
        }
    }
}
