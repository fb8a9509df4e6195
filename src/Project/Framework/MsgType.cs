/*
 * Message ids for MsgCenter. Each alias written as Name = Other shares Other's value and is the
 * same dictionary key. A plain member takes the previous member's value plus one, and an alias
 * counts as that previous member. Example: GoldEarn 0, EarnGold 0, GoldSpend 1, SpendMoney 1,
 * OnUpdateUserData 2. An alias placed after a later member and pointing back would give the next
 * plain member a value already in use.
 */
namespace Project.Framework
{
    /// <summary>
    /// 消息类型。同一件事在不同地方叫法不同，用相同的值把名字连起来。
    /// </summary>
    public enum MsgType
    {
        // 金币（int：数量）
        GoldEarn,
        EarnGold = GoldEarn,
        GoldSpend,
        SpendMoney = GoldSpend,
        OnUpdateUserData,
        RefreshMoney = OnUpdateUserData,
        // 小车送货收入（int）
        UserMoneyAdd,
        MoneyIncrease = UserMoneyAdd,
        EarnMoney = UserMoneyAdd,

        // 小车运行次数
        CarRunTimesChange,
        AddCarTimes = CarRunTimesChange,

        // 全局技能：请求开始/停止，工厂开始/停止
        RequireStartGlobalSkill,
        UseGlobalSkill = RequireStartGlobalSkill,
        SkillBegin = RequireStartGlobalSkill,
        RequireStopGlobalSkill,
        StopGlobalSkill = RequireStopGlobalSkill,
        SkillEnd = RequireStopGlobalSkill,
        FactoryGlobalSkillStart,
        GlobalSkillStart = FactoryGlobalSkillStart,
        SkillStart = FactoryGlobalSkillStart,
        FactoryGlobalSkillStop,
        GlobalSkillEnd = FactoryGlobalSkillStop,
        SkillStop = FactoryGlobalSkillStop,

        // 大师技能
        RequireStartPackSkill,
        PackSkillStart = RequireStartPackSkill,
        RequireStopPackSkill,
        PackSkillStop = RequireStopPackSkill,
        RequireStartProcessSkill,
        ProcessSkillStart = RequireStartProcessSkill,
        RequireStopProcessSkill,
        ProcessSkillStop = RequireStopProcessSkill,
        ProcessSkillEnd = RequireStopProcessSkill,
        RequireStartTransSkill,
        TransSkillStart = RequireStartTransSkill,
        RequireStopTransSkill,
        TransSkillStop = RequireStopTransSkill,
        /// <summary>
        /// This follows the alias TransSkillStop, so it gets RequireStopTransSkill plus one, a
        /// value of its own.
        /// </summary>
        OnMasterSkill,

        // 升级
        TriggerBoxLvUp,
        OnStationLevelUp = TriggerBoxLvUp,
        TriggerProcessLvUp,
        OnProcessStationLevelUp = TriggerProcessLvUp,
        TriggerTransLvUp,
        OnWorkerLvUp = TriggerTransLvUp,
        TransLvUp = TriggerTransLvUp,

        // 任务
        NtfTaskProcess,
        TaskUpdate = NtfTaskProcess,
        /// <summary>
        /// UpgradeStationLvFinished, MaterialStationLvUp and OnMasterDoSkill all equal
        /// NtfTaskProcess, so sending any of them reaches every listener of the others.
        /// </summary>
        UpgradeStationLvFinished = NtfTaskProcess,
        MaterialStationLvUp = NtfTaskProcess,
        OnMasterDoSkill = NtfTaskProcess,
        /// <summary>
        /// This follows the alias OnMasterDoSkill, so it is NtfTaskProcess plus one.
        /// </summary>
        FinishTask,
        ChangeToSpecialTask = FinishTask,
        // int：新任务id
        OnTaskBegin,

        // 表现
        PlayLazyMood,
        TukLazy = PlayLazyMood,
        PlayCheerOnce,
        RefreshProductionLine,
    }
}
