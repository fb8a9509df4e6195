/*
 * Keeps lifetime statistics: gold earned and spent, gold from sales, master skill uses, and the
 * best value seen for board records per line and for prices per product. The constructor registers
 * for the earn and spend messages, so the totals grow whenever those messages are sent. Every
 * change is persisted with Save. The two record methods only ever raise a stored maximum.
 */
using System.Collections.Generic;
using UnityEngine.Events;

namespace Runtime.Modules
{
    public class RecordData: IModelData
    {
        public int goldEarn;
        public int goldSpend;
        // 出售产品累计所得
        public int goldEarnBySell;
        // 大师技能使用次数
        public int masterSkillUseCount;
        public Dictionary<string, int> boardRecordDic = new Dictionary<string, int>(); // key = "{factoryId}_{lineId}"
        public Dictionary<string, int> productPriceRecord = new Dictionary<string, int>();
    }
	public class RecordModel: BaseModel<RecordModel, RecordData>
    {
        public RecordModel() {
            dataName = "Record";
            
            //监听赚钱
            MsgCenter.Instance.Register<int>(MsgType.EarnGold, money =>
            {
                RecordEarnMoney(money);
            });
            MsgCenter.Instance.Register<int>(MsgType.SpendMoney, money =>
            {
                RecordSpendMoney(money);
            });
        }

        /// <summary>
        /// 获得总金币
        /// </summary>
        /// <returns></returns>
        public int GoldEarn => data.goldEarn;
        
        public int GoldSpend => data.goldSpend;

        /// <summary>
        /// 记录赚钱数量
        /// </summary>
        /// <param name="money"></param>
        public void RecordEarnMoney(int money)
        {
            // Amounts are added as given; no sign check is made.
            data.goldEarn += money;
            Save();
        }

        private void RecordSpendMoney(int money)
        {
            data.goldSpend += money;
            Save();
        }

        public void RecordProductPriceRecord(int factoryId, int lineId, int productId, int price)
        {
            string key = $"{factoryId}_{lineId}_{productId}";
            // A missing key is first seeded with 0, so any price above 0 is stored. A price equal
            // to or below the record returns early without saving.
            if(!data.productPriceRecord.ContainsKey(key))
            {
                data.productPriceRecord[key] = 0;
            }
            if (data.productPriceRecord[key] >= price)
            {
                return;
            }

            data.productPriceRecord[key] = price;
            Save();
        }

        public int GetProductPriceRecord(int factoryId, int lineId, int productId)
        {
            string key = $"{factoryId}_{lineId}_{productId}";
            // Reading an unknown key inserts 0 into the dictionary but does not save, so that
            // entry is only persisted by a later Save.
            if(!data.productPriceRecord.ContainsKey(key))
            {
                data.productPriceRecord[key] = 0;
            }
            return data.productPriceRecord[key];
        }

        public void RecordBoardRecord(int factoryId, int lineId, int value)
        {
            string key = $"{factoryId}_{lineId}";
            if(!data.boardRecordDic.ContainsKey(key))
            {
                data.boardRecordDic[key] = 0;
            }
            // This follows the same max-only rule as prices. For example, with 8 stored, a value
            // of 5 returns early, while 12 replaces it and saves.
            if (data.boardRecordDic[key] >= value)
            {
                return;
            }

            data.boardRecordDic[key] = value;
            Save();
        }

        public int GetBoardRecord(int factoryId, int lineId)
        {
            string key = $"{factoryId}_{lineId}";
            if(!data.boardRecordDic.ContainsKey(key))
            {
                data.boardRecordDic[key] = 0;
            }
            return data.boardRecordDic[key];
        }

        /// <summary>
        /// 记录出售物品所得
        /// </summary>
        /// <param name="earnGold"></param>
        public void RecordGoldEarnBySell(int earnGold)
        {
            data.goldEarnBySell += earnGold;
            Save();
        }

        public int GoldEarnBySell => data.goldEarnBySell;

        public int MasterSkillUseCount => data.masterSkillUseCount;

        /// <summary>
        /// 增加大师技能使用次数
        /// </summary>
        /// <param name="count"></param>
        public void AddMasterSkillUseCount(int count)
        {
            data.masterSkillUseCount += count;
            Save();
        }
    }
}
