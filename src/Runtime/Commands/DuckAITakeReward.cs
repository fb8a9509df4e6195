/*
 * Credits the given amount of coins to the user and always returns true.
 */
using Runtime.Modules;
using UnityEngine;

namespace Runtime.Commands
{
    public class DuckAITakeReward : ICommand<int>
    {
        public bool Do(int data)
        {
            UserModel.Instance.AddMoney(data);
            return true;
        }
    }
}
