/*
 * Holds game-wide constants together with price and speed formulas. Chance values are out of 10000
 * and are tested by IsProbabilityValid. The price formulas round with Convert.ToInt32, which goes
 * to the nearest integer and takes the even one on .5.
 */
using UnityEngine;

/// <summary>
/// 全局配置
/// 请注意根据需求定义 不要写具体业务功能的常量 应该放在具体的业务逻辑类中
/// </summary>
public static class GlobalConfig
{
    public const int Value1 = 1;
    public const float Value2 = 1.1f;
    public const string Value3 = "这是字符串";
    public const bool Value4 = true;

    //全体
    public const int InitGold = 1000;
    public const int InitTaskId = 1001;
    /// <summary>
    /// A price together with whether the bonus multiplier roll succeeded.
    /// </summary>
    public struct PriceInfo
    {
        public int price;
        public bool isMultiple;
    }
    
    public static int CalMaterialPrice(int initPrice, float priceRise)
    {
        // priceRise is added, not multiplied: 10 and 2.5 give 12.5, which rounds to 12.
        return System.Convert.ToInt32(initPrice + priceRise);
    }

    /// <summary>
    /// Like CalProcessWorkSpeed and CalLineSpeed below, this is a plain product of the two inputs
    /// with no rounding.
    /// </summary>
    public static float CalHarmalMoveSpeed(float transStationSpeed, float transStationLvSpeed)
    {
        return transStationSpeed * transStationLvSpeed;
    }

    public static float CalProcessWorkSpeed(float speed, float workMultiPara)
    {
        return speed * workMultiPara;
    }

    public static float CalLineSpeed(float initSpeed, float packStationSpeedMulti)
    {
        return initSpeed * packStationSpeedMulti;
    }
    
    public static int CalProcessStationLvUpCost(int processStationLvCost, float lvUpCostMultiPara)
    {
        // For example, a cost of 100 with multiplier 1.5 gives 150.
        return System.Convert.ToInt32(processStationLvCost * lvUpCostMultiPara);
    }

    /// <summary>
    /// Rolls 0..9999 with &lt;, so 0 never passes and 10000 or more always passes.
    /// </summary>
    public static bool IsProbabilityValid(int probability)
    {
        return Random.Range(0, 10000) < probability;
    }
    
    private static PriceInfo ConvertToPriceInfo(int price, bool isMultiple)
    {
        return new PriceInfo
        {
            price = price,
            isMultiple = isMultiple
        };
    }
    
    public static PriceInfo CalProcessedProductPrice(int priceBeforeProcess, float valueMultiPara, int rise, 
        int probability, float multiple)
    {
        float result;
        bool isMultiple = false;
        if (IsProbabilityValid(probability))
        {
            // Example: price 100, valueMultiPara 1.2, rise 10 and multiple 0.5 give (100 + 12) ×
            // 1.5 = 168 when the roll passes and 112 otherwise; probability 2500 means a 25%
            // chance.
            result = (priceBeforeProcess + valueMultiPara * rise) * (1f + multiple);
            isMultiple = true;
        }
        else
        {
            result = priceBeforeProcess + valueMultiPara * rise;
        }
        return ConvertToPriceInfo(System.Convert.ToInt32(result), isMultiple);
    }

    public static int CalPackedProductPrice(int price, float valueMulti,
        int probability, float multiple)
    {
        float result;
        if (IsProbabilityValid(probability))
        {
            // Same roll as above, but the caller is not told whether the multiplier applied: price
            // 50, valueMulti 2 and multiple 1 give 200 on a pass and 100 otherwise.
            result = price * valueMulti * (1f + multiple);
        }
        else
        {
            result = price * valueMulti;
        }
        return System.Convert.ToInt32(result);
    }
   

    //主角技能
    public const int FeverUnlockRequireLeaderSkillNumb = 2;
    public const int FeverInitCarNum = 15;
    public const int FeverCarAdd = 30;
    public const int FeverDurationTime = 20;
    /// <summary>
    /// SkillManager multiplies all four speed values by this while the global skill runs.
    /// </summary>
    public const int FeverSpeedMultiPara = 2;
    public const int DailyResetTime = 0;
    public const float LeaderValueMultiPara = 1.2f;
    public const int LeaderSkillDurationTime = 25;
    public const int LeaderSkillCD = 300;
    
    //工厂
    public const int UnlockMasterNeedStationLv = 8;
    public const int TransStationWaitTime = 10;
    public const int BoardRefreshTime = 60;
    
    //懒惰
    public const int LazyChance = 200;
    public const int LazyTimeMin = 60;
    public const int LazyTimeMax = 1200;
    public const int BoringTime = 5;
    
    
    //DuckAI
    public const int DuckAIHp = 3;
    public const int DuckAIAttack = 1;
    /// <summary>
    /// Larger than the 10000 scale of the spawn roll.
    /// </summary>
    public const int DuckAIBornProbability = 100000;
    /// <summary>
    /// Seconds DuckSpawn waits before each spawn roll.
    /// </summary>
    public const int DuckFrequencyTime = 8;
    public const int DuckGold = 7;
    
    //广告
    public const int AdGoldUnlockMainTaskId = 1003;
    public const int AdGoldBase = 1000;
    public const int AdGoldMulti = 15;
    public const int AdGoldCD = 180;
    
    public const int AdBoxUnlockMainTaskId = 1004;
    public const int AdBoxDisappearTime = 60;
    public const int AdBoxCD = 360;
}
