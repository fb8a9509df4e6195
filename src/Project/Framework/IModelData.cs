namespace Project.Framework
{
    /// <summary>
    /// 存档数据标记接口。
    /// </summary>
    public interface IModelData
    {
    }
}
