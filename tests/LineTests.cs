/*
 * Checks the main scene's production line, from raw product to paid truck delivery. StartMain
 * builds a fresh save with factory 1001, lets a test raise station levels or edit a table before
 * the game starts, and steps until the storage exists. Deliveries records each UserMoneyAdd
 * amount, and RunUntil steps frames until a condition holds. The tests then compare prices, stored
 * amounts and truck loads with the level rules worked out in their comments.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Project.Framework;
using Runtime.Modules;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The production line of the main scene (job J3) and the rules it rests on.</summary>
public class LineTests
{
    /// <summary>A fresh save with factory 1001 set up by setup, then the game started into the main scene.</summary>
    internal static void StartMain(Action<FactoryModel> setup = null)
    {
        TestGame.Reset();
        GameManager.Instance.InitGame();
        FactoryModel.Instance.AddFactory(1001);
        // Setup runs after the factory exists but before the scene is built, so its level-ups and
        // table edits are in place when the stations read them.
        setup?.Invoke(FactoryModel.Instance);
        Program.Start();
        while (Object.FindObjectOfType<PackStatingStorage>() == null) EngineHost.Step();
        EngineHost.Step();
    }

    static List<int> Deliveries()
    {
        var earned = new List<int>();
        // Every UserMoneyAdd amount after this call lands in the list, so it must be called before
        // the delivery it should see.
        MsgCenter.Instance.Register<int>(MsgType.UserMoneyAdd, earned.Add);
        return earned;
    }

    static void RunUntil(Func<bool> done, float seconds = 90)
    {
        // Stops at the first frame where done holds, or after the given seconds of frames; on a
        // timeout the final assert fails the test.
        for (int i = 0; i < seconds / EngineHost.FrameTime && !done(); i++) EngineHost.Step();
        Assert.True(done());
    }

    [Fact]
    public void LineMakesPacksAndDeliversMoney()
    {
        StartMain();
        var earned = Deliveries();
        int money = UserModel.Instance.GetMoney();
        var truck = Object.FindObjectOfType<Truck>();
        RunUntil(() => earned.Count > 0);

        // A delivery pays the truck's load, or twice that on a crit.
        Assert.Contains(earned[0], new[] { truck.money, truck.money * 2 });
        Assert.Equal(money + earned[0], UserModel.Instance.GetMoney());
        // The first delivery counts once in the daily, task and sold-gold records, and the money
        // label shows the new total.
        Assert.Equal(1, DailyRecordModel.Instance.GetCarRunTimes());
        Assert.Equal(1, TaskRecordModel.Instance.GetCarNumber(1001, 1001));
        Assert.Equal(earned[0], RecordModel.Instance.GoldEarnBySell);
        Assert.Contains("UIRoot/MainPanel/moneyText: " + UserModel.Instance.GetMoney(), Host.VisibleTexts());
    }

    [Fact]
    public void PricesFollowMaterialProcessAndPackLevels()
    {
        StartMain(f =>
        {
            for (int i = 0; i < 3; i++) f.LvUpMaterialStation(1001, 1001);
            f.LvUpProcessStation(1001, 1001, 1001);
            f.LvUpBoxStation(1001, 1001);
        });
        var seen = new Dictionary<string, HashSet<int>>();
        // Adds the price to the set for key, creating the set on first use.
        void See(string key, int price) => (seen.TryGetValue(key, out var s) ? s : seen[key] = new HashSet<int>()).Add(price);
        for (int i = 0; i < 60 / EngineHost.FrameTime; i++)
        {
            EngineHost.Step();
            foreach (var p in Object.FindObjectsOfType<TestProduct>()) See("product" + p.ProductId, p.Price);
            foreach (var b in Object.FindObjectsOfType<BoxObj>()) See(b.gameObject.tag, b.Price);
        }

        // material lv 4: 5 + 7; process lv 2: 12 + 15, or x1.5 by chance; pack lv 2: x1.05, or x1.05 x1.5 by chance
        Assert.Equal(new[] { 12 }, seen["product2001"]);
        Assert.Contains(27, seen["product2002"]);
        // Subset fails on any price outside the list: 27 x 1.5 = 40.5 is expected as 40.
        Assert.Subset(new HashSet<int> { 27, 40 }, seen["product2002"]);
        Assert.Contains(28, seen["PackedBox"]);
        // Packed prices: 27 x 1.05 = 28.35 gives 28, 40 x 1.05 = 42, 27 x 1.05 x 1.5 = 42.5 gives
        // 43, and 40 x 1.05 x 1.5 = 63.
        Assert.Subset(new HashSet<int> { 28, 42, 43, 63 }, seen["PackedBox"]);
    }

    [Fact]
    public void StorageShowsBoxesAndWorkersCarryTheirCapacityToTrucks()
    {
        StartMain(f =>
        {
            f.LvUpTransStation(1001, 1001);
            f.StoreToTransStation(1001, 1001, 100);
        });
        var storage = Object.FindObjectOfType<PackStatingStorage>();
        Assert.Equal("100", storage.text.text);
        // trans lv 2: a box per 15, 80 a carry, rise 2, crit x2; the trans skill adds 20%
        Assert.Equal(6, storage.boxes.Count(b => b.gameObject.activeSelf));

        var earned = Deliveries();
        var truck = Object.FindObjectOfType<Truck>();
        RunUntil(() => truck.money > 0);
        // Before the skill, one carry puts 80 on the truck.
        Assert.Equal(80, truck.money);
        MsgCenter.Instance.Send(MsgType.RequireStartTransSkill);
        RunUntil(() => earned.Count > 0);
        // With the skill, (80 + 2) x 1.2 = 98.4 gives 98, and the crit, 196.8, gives 197.
        Assert.Contains(earned[0], new[] { 98, 197 });
    }

    [Fact]
    public void AWorkerWhoFindsTheStorageEmptyCarriesNothing()
    {
        // trans lv 4: two workers and two trucks both set off for the 100 stored
        StartMain(f =>
        {
            for (int i = 0; i < 3; i++) f.LvUpTransStation(1001, 1001);
            f.StoreToTransStation(1001, 1001, 100);
        });
        // each carried 50 on an earlier trip
        foreach (var worker in Object.FindObjectsOfType<Worker>()) worker.carryMoney = 50;
        var trucks = Object.FindObjectsOfType<Truck>();
        Assert.Equal(2, trucks.Length);
        RunUntil(() => trucks.All(t => t.truckState == TruckState.go));
        // Sorting makes the check independent of which truck loaded first: one takes the whole
        // 100, and the other leaves empty.
        Assert.Equal(new[] { 0, 100 }, trucks.Select(t => t.money).OrderBy(m => m));
    }

    [Fact]
    public void ProcessPriceChanceIsReadFromTheProbabilityColumn()
    {
        // The table edit runs inside setup, after the reset, so the reset cannot undo it; 10000
        // puts the chance in the column the test name points to.
        StartMain(f => ProcessingStationLvTable.Instance.GetTB()["1"]["probability"] = "10000");
        TestProduct Output() => Object.FindObjectsOfType<TestProduct>().FirstOrDefault(p => p.ProductId == 2002);
        // Waits for the first 2002 product. Its price is (5 + 10) x 1.5 = 22.5, expected as 22.
        RunUntil(() => Output() != null);
        // material 5 + process rise 10, and x1.5 on every roll
        Assert.Equal(22, Output().Price);
    }
}
