/*
 * Base for singleton models whose data comes from SaveService under dataName. A subclass must set
 * dataName before InitData. OnInitData runs once data is set, and with no save file that data is a
 * new TData.
 */
namespace Project.Framework
{
    /// <summary>
    /// 数据模型：按 dataName 从存档读取数据，没有存档就用默认数据。
    /// </summary>
    public class BaseModel<TModel, TData> : Singleton<TModel>
        where TModel : class, new()
        where TData : IModelData, new()
    {
        protected string dataName;
        protected TData data;

        public void InitData()
        {
            data = SaveService.Instance.Load<TData>(dataName);
            OnInitData();
        }

        protected virtual void OnInitData()
        {
        }

        public void Save()
        {
            SaveService.Instance.Save(dataName, data);
        }
    }
}
