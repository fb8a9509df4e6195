/*
 * Global singleton; Init has an empty body, so calling it does nothing.
 */
namespace Project.Framework
{
    /// <summary>
    /// 全局对象，游戏启动时最先初始化。目前没有需要准备的东西。
    /// </summary>
    public class Global : Singleton<Global>
    {
        public void Init()
        {
        }
    }
}
