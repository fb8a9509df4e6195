// Stand-in for the SDK's own lazy singleton base (spelled Singeton in the SDK).
namespace FenvaDex.Union
{
    public class Singeton<T> where T : class, new()
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new T();
                }
                return _instance;
            }
        }
    }
}
