/*
 * Saved user data: the coin balance, which starts at GlobalConfig.InitGold.
 */
namespace Runtime.Modules
{
    public class UserModelData : IModelData
    {
        //货币的数量
        public int money = GlobalConfig.InitGold;
    }
}
