using System.Collections.Generic;
using Project.Framework.Runtime;
using Runtime.Modules;

namespace Runtime.Commands
{
    /// <summary>
    /// Spends money to raise a transport station one level; data holds the factory id, then the
    /// line id.
    /// </summary>
    public class UpgradeTransStationCmd : ICommand<List<int>>
    {
        public bool Do(List<int> data)
        {
            var factoryId = data[0];
            var lineId = data[1];
            var lv = FactoryModel.Instance.GetTransStationLv(factoryId, lineId);
            // Reads the level-up cost for the current level, before LvUpTransStation changes it.
            var cost = TransStationLvTable.Instance.GetTbInt(lv.ToString(), "lvUpCost");
            if (cost > UserModel.Instance.GetMoney())
            {
                return false;
            }
            FactoryModel.Instance.LvUpTransStation(factoryId, lineId);
            UserModel.Instance.UseMoney(cost);
            TaskRecordModel.Instance.AddStationLvUp(1);
            return true;
        }
    }
}
