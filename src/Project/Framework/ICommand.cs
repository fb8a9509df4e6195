namespace Project.Framework.Runtime
{
    /// <summary>
    /// 命令：Do 返回 true 表示执行成功。
    /// </summary>
    public interface ICommand
    {
        bool Do();
    }

    public interface ICommand<T>
    {
        bool Do(T data);
    }
}
