/*
 * Adds the given amount to the user's coins; always returns true.
 */
using Runtime.Modules;

namespace Runtime.Commands
{
    public class GetAdRewardCmd : ICommand<int>
    {
        public bool Do(int data)
        {
            UserModel.Instance.AddMoney(data);
            return true;
        }
    }
}
