/*
 * Most tests boot the main scene through StartMain, change the game's state through the setup
 * callback, then play by clicking scene paths and moving time forward with EngineHost.Step (one
 * frame) or Run (seconds). Results are read back from the singleton models (UserModel,
 * FactoryModel, TaskModel and the record models), from the texts on screen and from the panels
 * UIManager shows. Because these models are shared singletons, each test must start from its own
 * StartMain or TestGame.Reset and must not depend on another test. MsgCenter messages are sent by
 * hand where a test needs to trigger a refresh or a skill directly.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Project.Framework;
using Runtime.Commands;
using Runtime.Modules;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Player actions on the line: upgrades, unlocks, tasks, skills, moods, money-lack ad (jobs J4-J9, J12).</summary>
public class ActionTests
{
    const string Material = "Line1001/MaterialPath/lvUpButton/button";
    const string Process1001 = "Line1001/ProcessPath1001/operation/lvUpButton/button";
    const string Pack = "Line1001/BoxStation/lvUpButton/button";
    const string Trans = "Line1001/BoxStation/TransStation/lvButton";

    static void StartMain(Action<FactoryModel> setup = null) => LineTests.StartMain(setup);

    /// <summary>
    /// The path is the assertion message, so a click that EngineHost.Click reports as not landing
    /// fails the test and names the button.
    /// </summary>
    static void Click(string path) => Assert.True(EngineHost.Click(Host.Find(path)), path);
    /// <summary>
    /// Only the part after ": " is compared, and it must match to the end, so Shows("3000") fails
    /// for a text that merely contains 3000 somewhere.
    /// </summary>
    static bool Shows(string text) => Host.VisibleTexts().Any(t => t.EndsWith(": " + text));
    static int Money => UserModel.Instance.GetMoney();
    static FactoryModel Factory => FactoryModel.Instance;
    /// <summary>
    /// The as-cast and ?. make this null when no TipPanel is showing, instead of throwing.
    /// </summary>
    static string Tip => (UIManager.Instance.GetShowUI("TipPanel") as TipPanel)?.infoText.text;
    static T Panel<T>(string name) where T : BaseUI => UIManager.Instance.GetShowUI(name) as T;
    /// <summary>
    /// First throws when no block has that processId, for example a station that is not yet built.
    /// </summary>
    static ProcessBlock Block(int processId) => Object.FindObjectsOfType<ProcessBlock>().First(b => b.processId == processId);

    [Fact]
    public void StationButtonsLevelUpAndPayTheirTableCost()
    {
        // The extra money covers the four level-ups and the seven more material upgrades below.
        StartMain(f => UserModel.Instance.AddMoney(49000));
        int money = Money;
        foreach (var button in new[] { Material, Process1001, Pack, Trans }) Click(button);

        // costs at level 1: material 100, process 150 x 1, pack 120, trans 150
        Assert.Equal(money - 520, Money);
        Assert.NotNull(Object.FindObjectOfType<LvUpEffect>());
        Assert.Equal(new[] { 2, 2, 2, 2 }, new[] { Factory.GetMaterialStationLv(1001, 1001), Factory.GetProcessStationLv(1001, 1001, 1001),
            Factory.GetBoxStationLv(1001, 1001), Factory.GetTransStationLv(1001, 1001) });
        Assert.Equal(2, Object.FindObjectsOfType<ProcessBlock>().Length);

        // Seven more material upgrades cost 21500 in total; after them the station shows its
        // max-level text, and the material worker's skin becomes sk3.
        for (int i = 0; i < 7; i++) Click(Material);
        // One frame lets the UI pick up the new level before the texts are read.
        EngineHost.Step();
        Assert.Equal(money - 520 - 21500, Money);
        Assert.True(Shows("等级已满"));
        Assert.Equal("sk3", Object.FindObjectOfType<MaterialBlock>().tuk.skeletonAnimation.skeleton.Skin.Name);
    }

    [Fact]
    public void UnlockNeedsThePreviousStationLevelThenPaysAndOpensTheNext()
    {
        StartMain();
        Click("Line1001/ProcessPath1002/operation/unlockButton/button");
        // Process 1001 is still level 1, so the unlock is refused with this tip and 1002 stays at
        // level 0.
        Assert.Equal("需要清洗台升到2级才能解锁", Tip);
        Assert.Equal(0, Factory.GetProcessStationLv(1001, 1001, 1002));

        Click(Process1001);
        Click("Line1001/ProcessPath1002/operation/unlockButton/button");
        // Traced from the start money: 1000 - 150 (process 1001 to level 2) - 500 (unlock 1002) =
        // 350, and the unlock does not reach 1003.
        Assert.Equal(1000 - 150 - 500, Money);
        Assert.Equal(0, Factory.GetProcessStationLv(1001, 1001, 1003));
        // A second of play makes the new block's worker active and shows 3000 on screen.
        EngineHost.Run(1);
        Assert.True(Block(1002).tuk.gameObject.activeSelf);
        Assert.True(Shows("3000"));

        // process 1002 levels up at 150 x 1.5
        Click("Line1001/ProcessPath1002/operation/lvUpButton/button");
        // 150 × 1.5 = 225, so 350 - 225 = 125.
        Assert.Equal(350 - 225, Money);

        // unlocking it again is refused and costs nothing
        UserModel.Instance.AddMoney(500);
        Assert.False(new UnlockProcessCmd().Do(new List<int> { 1001, 1001, 1002 }));
        // 125 + 500 = 625: the refused command leaves the money untouched.
        Assert.Equal(625, Money);
    }

    [Fact]
    public void ClaimedTaskPaysItsRewardAndTheNextBeginsWithFreshCounters()
    {
        StartMain(f =>
        {
            // Tasks 1001 and 1002 are done. Two level-ups take process 1001 to level 3, which
            // satisfies the level task [3/3]. The four car runs recorded here must not carry over
            // to the truck task.
            TaskModel.Instance.FinishTask(1001);
            TaskModel.Instance.FinishTask(1002);
            f.LvUpProcessStation(1001, 1001, 1001);
            f.LvUpProcessStation(1001, 1001, 1001);
            TaskRecordModel.Instance.AddCarNumber(1001, 1001, 4);
        });
        Assert.True(Shows("清洗台升到3级[3/3]"));
        int money = Money;
        Click("UIRoot/TaskPanel/taskButton");
        Assert.Equal(money + 500, Money);
        Assert.True(Shows("+500"));
        // The claim spawns eight coin-collect effects.
        Assert.Equal(8, Object.FindObjectsOfType<UICurrencyCollect>().Length);
        Assert.Equal(0, TaskRecordModel.Instance.GetCarNumber(1001, 1001));
        Assert.True(Shows("卡车运货10次[0/10]"));
        EngineHost.Run(0.5f);
        Assert.True(Shows("卡车多跑几趟才能多赚钱！"));
        while (TaskRecordModel.Instance.GetCarNumber(1001, 1001) == 0) EngineHost.Step();
        Assert.True(Shows("卡车运货10次[1/10]"));

        // unfinished: the detail panel, closed by a click only after 0.5 s
        Click("UIRoot/TaskPanel/taskButton");
        EngineHost.Step();
        Assert.True(Shows("800"));
        Assert.True(Shows("卡车运货10次 [1/10]"));
        // A click on the panel before 0.5 s leaves it open; the same click after Run(0.5) closes
        // it.
        EngineHost.Click(Host.Find("UIRoot/TaskDetailPanel"));
        Assert.NotNull(Panel<TaskDetailPanel>("TaskDetailPanel"));
        EngineHost.Run(0.5f);
        EngineHost.Click(Host.Find("UIRoot/TaskDetailPanel"));
        Assert.Null(Panel<TaskDetailPanel>("TaskDetailPanel"));
        // so does the task text
        Click("UIRoot/TaskPanel/taskInfoText");
        Assert.NotNull(Panel<TaskDetailPanel>("TaskDetailPanel"));
    }

    [Fact]
    public void ASecondClaimWhileTheRewardTipFloatsPutsTheTipBackInPlace()
    {
        StartMain(f =>
        {
            // Tasks 1001-1004 are done and the box station is raised twice, so the current task
            // can be claimed at once.
            for (int task = 1001; task <= 1004; task++) TaskModel.Instance.FinishTask(task);
            f.LvUpBoxStation(1001, 1001);
            f.LvUpBoxStation(1001, 1001);
        });
        var tip = Panel<TaskPanel>("TaskPanel").floatGoldInfo.priceTip;
        var start = tip.position;
        Click("UIRoot/TaskPanel/taskButton");
        EngineHost.Run(0.5f);
        // Recording 3000 sell gold and sending NtfTaskProcess makes the next task claimable, so
        // the second claim comes 0.5 s into the first tip's float.
        RecordModel.Instance.RecordGoldEarnBySell(3000);
        MsgCenter.Instance.Send(MsgType.NtfTaskProcess);
        Click("UIRoot/TaskPanel/taskButton");
        Assert.True(Shows("+1500"));

        // 1.1 s after the second claim, the tip is back at its start position and hidden.
        EngineHost.Run(1.1f);
        Assert.Equal(start, tip.position);
        Assert.False(tip.gameObject.activeSelf);
    }

    [Fact]
    public void TheLastTaskClaimedFromItsTextHidesTheTaskButton()
    {
        StartMain(f =>
        {
            for (int task = 1001; task <= 1009; task++) TaskModel.Instance.FinishTask(task);
            UserModel.Instance.AddMoney(20000);
            UserModel.Instance.UseMoney(20000);
        });
        EngineHost.Run(3);
        int money = Money;
        Click("UIRoot/TaskPanel/taskInfoText");
        // A claim from the task text pays like the button: 5000 here.
        Assert.Equal(money + 5000, Money);
        Assert.True(Shows("叫醒偷懒的猫猫5次[0/5]"));

        // then a fever and a master skill count; 1013 is the last
        TaskModel.Instance.FinishTask(1011);
        TaskModel.Instance.FinishTask(1012);
        TaskRecordModel.Instance.AddMasterSkillNumber(3);
        MsgCenter.Instance.Send(MsgType.NtfTaskProcess);
        EngineHost.Run(3);
        Click("UIRoot/TaskPanel/taskInfoText");
        // The last task pays 8000 more. The task list counts as finished and the task button is
        // gone from the scene.
        Assert.Equal(money + 5000 + 8000, Money);
        Assert.True(TaskModel.Instance.IsCurTaskFinished());
        Assert.Null(Host.Find("UIRoot/TaskPanel/taskButton"));
    }

    [Fact]
    public void MasterSkillNeedsLevel8ThenBoostsForItsTimeAndCoolsDown()
    {
        StartMain(f =>
        {
            // Six level-ups from level 1 leave the box station at 7, one short of the tip's level
            // 8. The Click(Pack) below, paid from the 9000, makes it 8.
            for (int i = 0; i < 6; i++) f.LvUpBoxStation(1001, 1001);
            UserModel.Instance.AddMoney(9000);
        });
        Click("Line1001/BoxStation/PackManager/unlockButton");
        Assert.Equal("打包站升到8级后解锁打包主管", Tip);

        Click(Pack);
        Click("Line1001/BoxStation/PackManager/SkillButton");
        // The pack skill sets product speed to 2 and is counted both in the task records and in
        // the overall record.
        Assert.Equal(2f, SkillManager.Instance.ProductMoveSpeed);
        Assert.Equal(1, TaskRecordModel.Instance.MasterSkillNumber);
        Assert.Equal(1, RecordModel.Instance.MasterSkillUseCount);
        EngineHost.Run(1);
        // One second in, 24s is left, so the skill ends before the 25.5 s reached by Run(24.5).
        Assert.True(Shows("24s"));

        // a fever's end keeps the skill's boost, and the skill's end keeps the fever's doubling
        MsgCenter.Instance.Send(MsgType.RequireStartGlobalSkill);
        // The fever doubles the skill's 2 to 4, and its stop returns to 2, not 1.
        Assert.Equal(4f, SkillManager.Instance.ProductMoveSpeed);
        MsgCenter.Instance.Send(MsgType.RequireStopGlobalSkill);
        Assert.Equal(2f, SkillManager.Instance.ProductMoveSpeed);
        MsgCenter.Instance.Send(MsgType.RequireStartGlobalSkill);
        EngineHost.Run(24.5f);
        Assert.False(SkillManager.Instance.IsInPackSkill);
        // The skill has ended but the fever still doubles 1 to 2; stopping the fever gives 1.
        Assert.Equal(2f, SkillManager.Instance.ProductMoveSpeed);
        MsgCenter.Instance.Send(MsgType.RequireStopGlobalSkill);
        Assert.Equal(1f, SkillManager.Instance.ProductMoveSpeed);
        Assert.Null(Host.Find("Line1001/BoxStation/PackManager/SkillButton"));
        // The button is gone during the cooldown and back within 275 s after the skill ended.
        EngineHost.Run(275);
        Assert.NotNull(Host.Find("Line1001/BoxStation/PackManager/SkillButton"));
    }

    [Fact]
    public void GlobalSkillDoublesTheSpeedsThenOffersItsEarnings()
    {
        StartMain(f =>
        {
            // Seven level-ups take the trans station to 8. One recorded master skill use makes the
            // click below the second, and 15 recorded car runs count toward the day's runs.
            for (int i = 0; i < 7; i++) f.LvUpTransStation(1001, 1001);
            RecordModel.Instance.AddMasterSkillUseCount(1);
            DailyRecordModel.Instance.AddCarRunTimes(15);
        });
        // the second master skill; the button shows from the next car run
        Click("Line1001/BoxStation/TransStation/TransManager/SkillButton");
        while (Host.Find("UIRoot/MainPanel/skillButton") == null) EngineHost.Step();
        var earned = new List<int>();
        MsgCenter.Instance.Register<int>(MsgType.UserMoneyAdd, earned.Add);
        // The worker's animation speed is taken before the fever, to check that the fever doubles
        // it.
        float workTime = Block(1001).tuk.skeletonAnimation.timeScale;
        Click("UIRoot/MainPanel/skillButton");

        // the global skill doubles the trans skill's 5 and 2, and the rest from 1
        var skills = SkillManager.Instance;
        // Traced: trans skill 5 × 2 = 10, 2 × 2 = 4, and the untouched product and process speeds
        // 1 × 2 = 2.
        Assert.Equal(new[] { 10f, 4f, 2f, 2f }, new[] { skills.TransSpeed, skills.TransWorkerSpeed, skills.ProductMoveSpeed, skills.ProcessSpeed });
        Assert.Equal(2 * workTime, Block(1001).tuk.skeletonAnimation.timeScale, 4);
        EngineHost.Step();
        Assert.NotNull(Host.Find("JiayouWorker/Effect"));
        Assert.Equal(1, TaskRecordModel.Instance.GetFeverNumber());
        // After the fever, the day's needed car runs read 45.
        Assert.Equal(45, DailyRecordModel.Instance.GetNeedCarRunTimes());
        // 20.1 s outlasts the fever, after which it shows what was earned during it.
        EngineHost.Run(20.1f);

        Assert.False(skills.IsInGlobalSkill);
        // the fever's end leaves the master button hidden while its cooldown runs
        Assert.Null(Host.Find("Line1001/BoxStation/TransStation/TransManager/SkillButton"));
        Assert.Equal(1f, skills.ProductMoveSpeed);
        Assert.NotEmpty(earned);
        // The panel shows the sum of every UserMoneyAdd amount received since registering.
        Assert.Equal(earned.Sum().ToString(), Panel<DongyuanEarnPanel>("DongyuanEarnPanel").contentText.text);
        int money = Money;
        Click("UIRoot/DongyuanEarnPanel/doubleButton");
        // The double button adds that sum once more.
        Assert.Equal(money + earned.Sum(), Money);
        Assert.Equal(earned.Sum().ToString(), Panel<RewardInfoPanel>("RewardInfoPanel").goldText.text);
    }

    [Fact]
    public void WorkersGetBoredAndALazyWorkerStopsUntilClicked()
    {
        StartMain(f => f.UnlockProcessStation(1001, 1001, 1002));
        // Unlocking 1002 gives a second worker, which shows a bored mood after 5.5 s.
        EngineHost.Run(5.5f);
        Assert.NotNull(Block(1002).tuk.mood.border.Find("bored(Clone)"));

        var block = Block(1001);
        // The private field lazyStage is set by reflection, so renaming it breaks this test. At
        // stage 3, pressing C leaves the worker's animation stopped.
        typeof(ProcessBlock).GetField("lazyStage", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(block, 3);
        EngineHost.PressKey(KeyCode.C);
        Assert.Equal(0f, block.tuk.skeletonAnimation.timeScale);
        // Clicking the mood icon restarts the animation and counts one lazy-worker wake.
        EngineHost.Click(block.tuk.mood.gameObject);
        Assert.NotEqual(0f, block.tuk.skeletonAnimation.timeScale);
        Assert.Equal(1, TaskRecordModel.Instance.LazyTukWake);

        // a mood replaces only a lower one: hot over bored, cheer over hot
        var mood = block.tuk.mood;
        mood.PlayMood(MoodObj.MoodType.Hot, 2);
        mood.PlayMood(MoodObj.MoodType.Bored, 2);
        // A frame lets replaced mood objects be destroyed before the children are listed.
        EngineHost.Step();
        Assert.Equal(new[] { "hot(Clone)" }, mood.border.Cast<Transform>().Select(t => t.name));
        mood.PlayMood(MoodObj.MoodType.Cheer, 2);
        EngineHost.Step();
        Assert.Equal(new[] { "cheer(Clone)" }, mood.border.Cast<Transform>().Select(t => t.name));
    }

    [Fact]
    public void MoneyLackOffersTheAdAfterTask1003OnceACooldown()
    {
        StartMain(f =>
        {
            f.LvUpMaterialStation(1001, 1001);
            // Spending 1000 leaves too little for the pack upgrade, so the click gives the
            // gold-lack tip and the CoinLake sound.
            UserModel.Instance.UseMoney(1000);
        });
        Click(Pack);
        Assert.Equal("老大，金币不够啊。。。", Tip);
        Assert.Contains(AudioManager.Instance.SoundPlayer.oneShots, c => c.name == "CoinLake");
        // the upgrade commands themselves refuse too
        var line = new List<int> { 1001, 1001 };
        Assert.False(new UpgradeMaterialStationCmd().Do(line));
        Assert.False(new UpgradePackStationCmd().Do(line));
        Assert.False(new UpgradeTransStationCmd().Do(line));
        // The refused commands change no levels: material stays at the 2 from setup, and pack and
        // trans stay at 1.
        Assert.Equal(new[] { 2, 1, 1 }, new[] { Factory.GetMaterialStationLv(1001, 1001), Factory.GetBoxStationLv(1001, 1001), Factory.GetTransStationLv(1001, 1001) });

        for (int task = 1001; task <= 1003; task++) TaskModel.Instance.FinishTask(task);
        var earned = new List<int>();
        MsgCenter.Instance.Register<int>(MsgType.UserMoneyAdd, earned.Add);
        while (earned.Count == 0) EngineHost.Step();
        Assert.Equal(earned[0], UIHelper.Instance.CurTimeEarnGold);
        Click(Pack);
        // Traced: if the first income is 20, the offer is 1000 + 15 × 20 = 1300.
        int offer = 1000 + 15 * earned[0];
        Assert.Equal(offer.ToString(), Panel<GoldLackAdPanel>("GoldLackAdPanel").goldText.text);
        int money = Money;
        Click("UIRoot/GoldLackAdPanel/showAdBtn");
        Assert.Equal(money + offer, Money);

        // within the 180 s cooldown only the tip; a record from 181 s ago has run out
        UserModel.Instance.UseMoney(Money);
        Click(Pack);
        Assert.Null(Panel<GoldLackAdPanel>("GoldLackAdPanel"));
        // After the ad, the cooldown has 179-180 s left, so another lack gives only the tip.
        Assert.InRange(CDModel.Instance.GetAdGoldCdResidueSecond(), 179, 180);
        // An AdGoldCD 181 s in the past, in the same invariant format, is saved and reloaded, so
        // the cooldown has run out and the panel is offered again.
        var old = DateTime.Now.AddSeconds(-181).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        SaveService.Instance.Save("CD", new CDData { AdGoldCD = old });
        CDModel.Instance.InitData();
        Click(Pack);
        Assert.NotNull(Panel<GoldLackAdPanel>("GoldLackAdPanel"));
    }

    [Fact]
    public void ARaisedRunTargetOnANewDayIsKeptForThatDay()
    {
        TestGame.Reset();
        GameManager.Instance.InitGame();
        // The saved daily record has an old RecordDate, so InitData starts a new day. One run
        // added after the reload counts as 1, not 21.
        SaveService.Instance.Save("DailyRecord", new DailyRecordData { RecordDate = "2000-1-1", ExData = new DailyRecordDataEx { CarRunTimes = 20, NeedCarRunTimes = 45 } });
        DailyRecordModel.Instance.InitData();

        DailyRecordModel.Instance.AddNeedCarRunTimes(30);
        DailyRecordModel.Instance.AddCarRunTimes(1);
        Assert.Equal(1, DailyRecordModel.Instance.GetCarRunTimes());
        // Adding 30 to the needed runs leaves them at 45.
        Assert.Equal(45, DailyRecordModel.Instance.GetNeedCarRunTimes());
    }

    [Fact]
    public void WorkersWalkAtTheLineSpeedTimesTheirLevelSpeed()
    {
        // 100 products at the trans station keep the worker walking to take them.
        StartMain(f => f.StoreToTransStation(1001, 1001, 100));
        var worker = Object.FindObjectOfType<Worker>();
        while (worker.workerState != WorkerState.GoToTakeProduct) EngineHost.Step();
        var from = worker.transform.position;
        EngineHost.Step();
        // Line transStationSpeed 1.5 x trans level 1 speed 2
        Assert.Equal(3f * EngineHost.FrameTime, Vector3.Distance(from, worker.transform.position), 4);

        // Four level-ups take the trans station from 1 to 5.
        for (int i = 0; i < 4; i++) Factory.LvUpTransStation(1001, 1001);
        while (worker.workerState != WorkerState.GoToTakeProduct) EngineHost.Step();
        from = worker.transform.position;
        EngineHost.Step();
        // level 5 speed 2.8
        Assert.Equal(4.2f * EngineHost.FrameTime, Vector3.Distance(from, worker.transform.position), 4);
    }
}
