/*
 * Calls the callback only when the command's Do returns true. A failed command does nothing more,
 * and a null callback is allowed.
 */
using System;
using Project.Framework.Runtime;

namespace Project.Framework
{
    /// <summary>
    /// 执行命令，成功后才回调。
    /// </summary>
    public class CommandManager : Singleton<CommandManager>
    {
        public void Execute(ICommand command, Action callback)
        {
            if (command.Do())
            {
                callback?.Invoke();
            }
        }

        public void Execute<T>(ICommand<T> command, T data, Action callback)
        {
            if (command.Do(data))
            {
                callback?.Invoke();
            }
        }
    }
}
