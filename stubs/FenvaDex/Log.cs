// Stand-in for the SDK's log helper: debug and error lines go to the engine console.
namespace FenvaDex.Union
{
    public static class Log
    {
        public static void D(string msg)
        {
            UnityEngine.Debug.Log(msg);
        }

        public static void E(string msg)
        {
            UnityEngine.Debug.LogError(msg);
        }
    }
}
