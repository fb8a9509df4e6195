using Runtime.Modules;
using UnityEngine;

namespace Runtime.Objects
{
public partial class ProcessStationObj: MonoBehaviour
    {
        int inputProduct;  // 输入半成品
        int outputProduct; // 输出成品

        public GameObject productPrefab;   // 产品
        LineObj lineCmp;
        
        public void Init(int factoryId, int lineId, LineObj cmp)
        {
            // 产线的第一个加工站决定输入输出
            string processId = Singleton<FactoryModel>.Instance.GetProcessStations(lineId)[0].ToString();
            inputProduct = Singleton<ProcessStationTable>.Instance.GetTbInt(processId, "input");
            outputProduct = Singleton<ProcessStationTable>.Instance.GetTbInt(processId, "output");
            lineCmp = cmp;
        }
        
        /// <summary>
        /// Products whose id differs from inputProduct are left untouched.
        /// </summary>
        public void ProcessProduct(Product product)
        {
            // 判断是否为该加工台的半成品，如果是则加工之
            if(product.ProductId != inputProduct)
            {
                return;
            }
            
            //让这个product消失
            product.Destroy();
            PlayProcessAnimation();
        }

        void OnProcessEnd()
        {
            var product = GameObject.Instantiate(productPrefab, transform.position, Quaternion.identity);
            var cmp = product.GetComponent<Product>();
            // The processed product is spawned at the station with the fixed processed price.
            cmp.Init(outputProduct, GetPriceAfterProcess());
            lineCmp.AddProductToLine(cmp);
        }

        int GetPriceAfterProcess()
        {
            // Every processed product gets the same price, whatever the input.
            return 100;
        }
    }
}
