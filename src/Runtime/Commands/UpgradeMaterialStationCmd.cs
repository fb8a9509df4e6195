using System.Collections.Generic;
using Runtime.Modules;

namespace Runtime.Commands
{
    /// <summary>
    /// Expects data in the order [factoryId, lineId]. The cost is read at the current level, before
    /// the level-up; with too few coins nothing changes.
    /// </summary>
    public class UpgradeMaterialStationCmd : ICommand<List<int>>
    {
        public bool Do(List<int> data)
        {
            int factoryId = data[0];
            int lineId = data[1];
            int nowLv = FactoryModel.Instance.GetMaterialStationLv(factoryId, lineId);
            int needMoney = Project.Framework.Singleton<MaterialStationLvTable>.Instance.GetTbInt(nowLv.ToString(), "cost");
            if (needMoney > UserModel.Instance.GetMoney())
            {
                return false;
            }
            FactoryModel.Instance.LvUpMaterialStation(factoryId, lineId);
            UserModel.Instance.UseMoney(needMoney);
            TaskRecordModel.Instance.AddStationLvUp(1);
            return true;
        }
    }
}
