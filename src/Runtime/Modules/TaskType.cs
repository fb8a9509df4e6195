/*
 * Task kinds with explicit values 0 through 15, so each kind keeps its number even if members are
 * reordered or inserted.
 */
namespace Runtime.Modules
{
    public enum TaskType
    {
        LvUpProcess = 0,
        EarnMoney = 1,
        MSLV = 2,
        PrSLV = 3,
        TSLV = 4,
        PASLV = 5,
        StationLvUp = 6,
        GoldEarn = 7,
        GoldSpend = 8,
        ProductNumber = 9,
        CarNumber = 10,
        LazyTukWake = 11,
        FeverNumber = 12,
        MasterSkillNumber = 13,
        ProductPriceRecord = 14,
        BoardRecord = 15,
    }
}
