/*
 * Turns one input product into a processed output on a line. Init reads the line's first process
 * station and that station's input and output product ids from the table. ProcessProduct accepts
 * only matching products, queues their price and removes them. OnProcessEnd takes the oldest
 * queued price, computes the processed price from the station's level data, and adds the new
 * product to the line.
 */
using System.Collections.Generic;
using Runtime.Modules;
using UnityEngine;

namespace Runtime.Objects
{
public partial class ProcessStationObj: MonoBehaviour
    {
        int inputProduct;  // 输入半成品
        int outputProduct; // 输出成品
        int factoryId;
        int lineId;
        string processId;
        /// <summary>
        /// First in, first out: each OnProcessEnd uses the price of the earliest accepted product,
        /// and Dequeue throws if nothing is queued.
        /// </summary>
        Queue<int> inputPrices = new Queue<int>(); // 加工中的半成品价格, 按加工顺序

        public GameObject productPrefab;   // 产品
        LineObj lineCmp;
        
        public void Init(int factoryId, int lineId, LineObj cmp)
        {
            // 产线的第一个加工站决定输入输出
            this.factoryId = factoryId;
            this.lineId = lineId;
            // Takes element 0 of the list, so a line with no process stations throws here.
            processId = Singleton<FactoryModel>.Instance.GetProcessStations(lineId)[0].ToString();
            inputProduct = Singleton<ProcessStationTable>.Instance.GetTbInt(processId, "input");
            outputProduct = Singleton<ProcessStationTable>.Instance.GetTbInt(processId, "output");
            lineCmp = cmp;
        }
        
        public void ProcessProduct(Product product)
        {
            // 判断是否为该加工台的半成品，如果是则加工之
            if(product.ProductId != inputProduct)
            {
                return;
            }
            
            inputPrices.Enqueue(product.Price);
            //让这个product消失
            product.Destroy();
            PlayProcessAnimation();
        }

        void OnProcessEnd()
        {
            var product = GameObject.Instantiate(productPrefab, transform.position, Quaternion.identity);
            var cmp = product.GetComponent<Product>();
            // The processed product is spawned at the station with its processed price.
            cmp.Init(outputProduct, GetPriceAfterProcess(inputPrices.Dequeue()));
            lineCmp.AddProductToLine(cmp);
        }

        int GetPriceAfterProcess(int inputPrice)
        {
            // 同主线 ProcessBlock: 加工站表和加工等级表的数值
            string lv = Singleton<FactoryModel>.Instance.GetProcessStationLv(factoryId, lineId, int.Parse(processId)).ToString();
            int rise = Singleton<ProcessingStationLvTable>.Instance.GetTbInt(lv, "rise");
            float valueMultiPara = Singleton<ProcessStationTable>.Instance.GetTbInt(processId, "valueMultiPara");
            int probability = Singleton<ProcessingStationLvTable>.Instance.GetTbInt(lv, "probability");
            float multiple = Singleton<ProcessingStationLvTable>.Instance.GetTbFloat(lv, "multiple");
            // Only the price field of the result is used. The inputs are the level's rise,
            // probability and multiple, plus the station's multiplier.
            return GlobalConfig.CalProcessedProductPrice(inputPrice, valueMultiPara, rise, probability, multiple).price;
        }
    }
}
