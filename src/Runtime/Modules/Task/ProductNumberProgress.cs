/*
 * Two progress checks over product ids. One counts products made, from TaskRecordModel, with param
 * holding a bare product id. The other reads the price record that RecordModel keeps for a product
 * on a given line. Both let the task finish once the number reaches value.
 */
using Runtime.Modules;
namespace Runtime.Modules.Task
{
    public struct ProductNumberProgress : IGetTaskProgress
    {
        public TaskProgress GetProgress(string param, int value)
        {
            // A non-numeric param makes Convert.ToInt32 throw.
            int productId = System.Convert.ToInt32(param);
            int nowNumber = TaskRecordModel.Instance.GetProductNumber(productId);
            return TaskInterface.Instance.CreateTaskProgress(nowNumber >= value,
                nowNumber, value);
        }
    }
    //当满足某个条件 产品卖出的价格 大于多少的时候算完成。
    public struct ProductPriceRecordProgress : IGetTaskProgress
    {
        /// <summary>
        /// param is "factoryId;lineId;productId", the same order as RecordProductPriceRecordCmd.
        /// </summary>
        public TaskProgress GetProgress(string param, int value)
        {
            string[] strings = param.Split(';');
            
            int factoryId = System.Convert.ToInt32(strings[0]);
            int lineId = System.Convert.ToInt32(strings[1]);
            int productId = System.Convert.ToInt32(strings[2]);
            
            int nowNumber = RecordModel.Instance.GetProductPriceRecord(factoryId, lineId, productId);
            return TaskInterface.Instance.CreateTaskProgress(nowNumber >= value,
                nowNumber, value);
        }
    }
}
