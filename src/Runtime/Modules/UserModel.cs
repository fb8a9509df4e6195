/*
 * Persisted coin balance, stored under the data name User; spending and earning change the
 * balance, send update messages through MsgCenter and save.
 */
using Project.Framework;

namespace Runtime.Modules
{
    public class UserModel : BaseModel<UserModel, UserModelData>
    {
        public UserModel()
        {
            dataName = "User";
        }

        /// <summary>
        /// 使用货币
        /// </summary>
        public void UseMoney(int money)
        {
            // A spend larger than the balance is ignored with no message and no save; callers such
            // as UnlockProcessCmd check GetMoney first.
            if (data.money < money)
            {
                return;
            }

            data.money -= money;
            MsgCenter.Instance.Send(MsgType.OnUpdateUserData);
            MsgCenter.Instance.Send(MsgType.GoldSpend, money);
            Save();
        }

        /// <summary>
        /// 增加货币
        /// </summary>
        public void AddMoney(int money)
        {
            data.money += money;
            MsgCenter.Instance.Send(MsgType.GoldEarn, money);
            MsgCenter.Instance.Send(MsgType.OnUpdateUserData);
            Save();
        }

        public int GetMoney()
        {
            return data.money;
        }
    }
}
