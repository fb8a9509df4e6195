using System.Collections.Generic;
using Runtime.Modules;
using UnityEngine;

namespace Runtime.Commands
{
    /// <summary>
    /// Expects param in the order [factoryId, lineId, processId]. It fails without change when
    /// coins are below the table unlockCost or the station is already unlocked.
    /// </summary>
    public class UnlockProcessCmd : ICommand<List<int>>
    {
        public bool Do(List<int> param)
        {
            int factoryId = param[0];
            int lineId = param[1];
            int processId = param[2];
            int cost = Project.Framework.Singleton<ProcessStationTable>.Instance.GetTbInt(processId.ToString(), "unlockCost");
            if (UserModel.Instance.GetMoney() < cost || FactoryModel.Instance.GetProcessStationLv(factoryId, lineId, processId) > 0)
            {
                return false;
            }
            FactoryModel.Instance.UnlockProcessStation(factoryId, lineId, processId);
            UserModel.Instance.UseMoney(cost);
            return true;
        }
    }
}
