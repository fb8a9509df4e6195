/*
 * Tracks two ad cooldowns, one for the gold reward and one for the box reward, by saving the time
 * each was last recorded as a string and persisting it with Save. Each residue getter parses that
 * string, takes the seconds between it and now, and subtracts them from the configured cooldown.
 */
using System;

namespace Runtime.Modules {

	public class CDData : IModelData
	{

		public string AdBoxCD;

		public string AdGoldCD;
	}

	public class CDModel: BaseModel<CDModel, CDData>
    {
   
        public CDModel() 
        { 
            dataName = "CD";  
        }

        /// <summary>
        /// Returns cdValue minus the seconds DiffSeconds reports between the recorded time and now.
        /// Nothing clamps the result, so callers may get zero or a negative number once the
        /// cooldown has run out.
        /// </summary>
        private int _GetCdResidueSecond(string recordTimeStr, int cdValue)
        {
            var cdTime = TalsaLix.DateTimeTool.ToDateTime(recordTimeStr);
            var currentTime = DateTime.Now;
            var diffSeconds = TalsaLix.DateTimeTool.DiffSeconds(cdTime, currentTime);
            return cdValue - diffSeconds;
        }
        
        public int GetAdGoldCdResidueSecond()
        {
            // No recorded time means no cooldown is running, so 0 comes back without parsing
            // anything; the box getter below follows the same rule.
            if (data.AdGoldCD == null)
            {
                return 0;
            }

            return _GetCdResidueSecond(data.AdGoldCD, GlobalConfig.AdGoldCD);
        }
        
        public int GetAdBoxCdResidueSecond()
        {
            if (data.AdBoxCD == null)
            {
                return 0;
            }

            return _GetCdResidueSecond(data.AdBoxCD, GlobalConfig.AdBoxCD);
        }

        /// <summary>
        ///  记录领取金币广告CD时间
        /// </summary>
        public void RecordAdGoldCd()
        {
            var time = TalsaLix.DateTimeTool.GetNowDateTimeString();
            // Storing the current time restarts the cooldown, and GetAdGoldCdResidueSecond then
            // counts down from GlobalConfig.AdGoldCD.
            data.AdGoldCD = time;
            Save();
        }
        
        /// <summary>
        ///  记录领取开宝箱广告CD时间
        /// </summary>
        public void RecordAdBoxCd()
        {
            var time = TalsaLix.DateTimeTool.GetNowDateTimeString();
            data.AdBoxCD = time;
            Save();
        }
        
        public void RecordEarnMoney(int money)
        {
            Save();
        }
	}


}
