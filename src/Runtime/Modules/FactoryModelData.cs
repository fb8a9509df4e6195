/*
 * Saved factory state: a star counter and the map from factory id to FactoryData.
 */
using System.Collections.Generic;

namespace Runtime.Modules
{
	public class FactoryModelData : IModelData
    {
        public int star;
        
        
        //工厂id到工厂数据的映射
        public Dictionary<int, FactoryData> FactoryData = new Dictionary<int, FactoryData>();
    }
}
