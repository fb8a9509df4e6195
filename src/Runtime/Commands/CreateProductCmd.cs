/*
 * Adds one to TaskRecordModel's count for the given product id; always returns true.
 */
using Runtime.Modules;
namespace Runtime.Commands
{
    public class CreateProductCmd : ICommand<int>
    {
        public bool Do(int productId)
        {
            TaskRecordModel.Instance.AddProductNumber(productId, 1);
            return true;
        }
    }
}
