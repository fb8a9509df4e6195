/*
 * Reward ad request data; OnReward is a callback that takes a string and an int.
 */
namespace Runtime.SDK
{
    public struct AdParams
    {
        public string userID;
        public string rewardName;
        public int rewardAmount;
        public string mediaExtra;
        public System.Action<string, int> OnReward;
    }
}
