/*
 * Starts the game from a clean process and checks what the player would see and what is saved.
 * Each test first calls TestGame.Reset, which clears every game singleton and points the save
 * folder at a new empty temp folder. Startup then goes one of two ways: GameManager.InitGame
 * alone, or Program.Start with EngineHost.Run advancing game time. Results are read from the
 * models, from the save file, or from on-screen text looked up by hierarchy path.
 */
using System.IO;
using FenvaDex.JavaSide;
using Project.Framework;
using Runtime.Commands;
using Runtime.Modules;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
    [Fact]
    public void InitGameLoadsTablesAndFreshModels()
    {
        // Reset has to come first, because singletons keep their state between tests.
        TestGame.Reset();
        GameManager.Instance.InitGame();

        Assert.True(GameManager.Instance.IsInit);
        Assert.Equal(9, MaterialStationLvTable.Instance.GetTB().Count);
        Assert.Equal(1000, UserModel.Instance.GetMoney());
        Assert.Equal(1001, TaskModel.Instance.GetCurTaskId());
    }

    [Theory]
    [InlineData(SaveService.SaveMode.Local)]
    [InlineData(SaveService.SaveMode.Encoder)]
    [InlineData(SaveService.SaveMode.Compatible)]
    public void CommandResultIsReadBackFromTheSaveFile(SaveService.SaveMode mode)
    {
        var dir = TestGame.Reset();
        GameManager.Instance.InitGame();
        SaveService.Instance.SetSaveMode(mode);

        bool called = false;
        // The callback runs only when the command finishes. The 25 is expected to be added to the
        // starting 1000, giving the 1025 checked below.
        Singleton<CommandManager>.Instance.Execute(new DuckAITakeReward(), 25, () => called = true);

        Assert.True(called);
        var text = File.ReadAllText(Path.Combine(dir, "User.json"));
        // Local mode writes plain JSON that starts with "{". The encoded modes must not, so the
        // two booleans agree in every mode.
        Assert.Equal(mode != SaveService.SaveMode.Local, !text.StartsWith("{"));
        SaveService.Instance.InitData();
        // A new UserModel is used rather than Instance, so the money must come from the reloaded
        // file and not from memory.
        var reread = new UserModel();
        reread.InitData();
        Assert.Equal(1025, reread.GetMoney());
    }
}

public class LoadingTests
{
    /// <summary>
    /// Returns the text after "path: " on the first visible line for that path, or null if none
    /// matches. For example, "UIRoot/MainPanel/moneyText: 1000" gives "1000".
    /// </summary>
    static string Text(string path)
    {
        var line = Host.VisibleTexts().Find(t => t.StartsWith(path + ": "));
        return line?.Substring(path.Length + 2);
    }

    [Fact]
    public void LoadingSceneOpensTheMainSceneWithMoneyAndTask()
    {
        TestGame.Reset();
        Program.Start();
        // Half a second in, the loading panel is still up. After two more seconds the main scene
        // must have replaced it.
        EngineHost.Run(0.5f);
        Assert.NotNull(Text("UIRoot/LoadingPanel/progressText"));

        EngineHost.Run(2);

        Assert.Equal(Scenes.Main, SceneManager.GetActiveScene().name);
        Assert.Null(Host.Find("UIRoot/LoadingPanel"));
        Assert.Equal("1000", Text("UIRoot/MainPanel/moneyText"));
        Assert.Equal("原料站升到2级[1/2]", Text("UIRoot/TaskPanel/taskInfoText"));
    }

    [Fact]
    public void PlayStopAndStartAgainResumesMoneyLevelTaskAndRecords()
    {
        var dir = ExtrasTests.StartMain();
        Assert.True(EngineHost.Click(Host.Find("Line1001/MaterialPath/lvUpButton/button")));
        EngineHost.Run(60);
        // stop right after a truck's payout
        var cars = TaskRecordModel.Instance.GetCarNumber(1001, 1001);
        while (TaskRecordModel.Instance.GetCarNumber(1001, 1001) == cars) EngineHost.Step();
        var money = UserModel.Instance.GetMoney();
        var spent = RecordModel.Instance.GoldSpend;
        var sold = RecordModel.Instance.GoldEarnBySell;
        var runs = DailyRecordModel.Instance.GetCarRunTimes();
        Assert.True(runs > 0);

        // Starting again with the same folder must restore every value read above from the save
        // alone.
        ExtrasTests.StartMain(dir);
        Assert.Equal(money, UserModel.Instance.GetMoney());
        Assert.Equal(2, FactoryModel.Instance.GetMaterialStationLv(1001, 1001));
        Assert.Equal(spent, RecordModel.Instance.GoldSpend);
        Assert.Equal(sold, RecordModel.Instance.GoldEarnBySell);
        Assert.Equal(runs, DailyRecordModel.Instance.GetCarRunTimes());
        Assert.Equal("原料站升到2级[2/2]", Text("UIRoot/TaskPanel/taskInfoText"));

        // claiming 1003 begins 1004 with the car count cleared; stop at once
        TaskModel.Instance.FinishTask(1001);
        TaskModel.Instance.FinishTask(1002);
        FactoryModel.Instance.LvUpProcessStation(1001, 1001, 1001);
        FactoryModel.Instance.LvUpProcessStation(1001, 1001, 1001);
        // The models were changed directly rather than through the UI, so the task panel is told
        // to refresh before its button is clicked.
        MsgCenter.Instance.Send(MsgType.NtfTaskProcess);
        Assert.True(EngineHost.Click(Host.Find("UIRoot/TaskPanel/taskButton")));
        ExtrasTests.StartMain(dir);
        // [0/10] after the restart shows the cleared car count was saved along with the new task.
        Assert.Equal("卡车运货10次[0/10]", Text("UIRoot/TaskPanel/taskInfoText"));
    }

    [Fact]
    public void TheMainSceneEnteredAgainFromTheNavigatorRebuildsItsLine()
    {
        TestGame.Reset();
        Program.Start();
        EngineHost.Run(3);
        // Leaves for the web view scene, then goes back through the navigator. The main scene is
        // built a second time, and the errors list must stay empty.
        SceneManager.LoadScene(WebViewScene.Name);
        EngineHost.Step();
        Assert.True(EngineHost.Click(Host.Find("Navigator/ToLoading")));
        EngineHost.Run(6);

        Assert.Equal(Scenes.Main, SceneManager.GetActiveScene().name);
        Assert.Empty(EngineHost.Errors);
        Assert.Equal("500", Text("Line1001/ProcessPath1002/operation/unlockButton/costText"));
        Assert.NotNull(Text("Line1001/BoxStation/Storage/text"));

        // the first visit's listeners are dropped, so a level-up runs through
        Assert.True(EngineHost.Click(Host.Find("Line1001/BoxStation/lvUpButton/button")));
        Assert.Empty(EngineHost.Errors);
        Assert.Equal("2", Text("Line1001/BoxStation/lvUpButton/lvText"));
    }

    [Fact]
    public void CadpaPanelOpensFromTheLoadingScreenAndClosesOnItsButton()
    {
        TestGame.Reset();
        Program.Start();

        Assert.True(EngineHost.Click(Host.Find("UIRoot/LoadingPanel/cadpaButton")));
        Assert.True(UIManager.Instance.IsUIShow("CadpaPanel"));
        EngineHost.Click(Host.Find("UIRoot/CadpaPanel/btn"));

        Assert.False(UIManager.Instance.IsUIShow("CadpaPanel"));
    }

    [Fact]
    public void WithoutNetworkTheLoadingScreenOffersARetryThatStartsTheGame()
    {
        TestGame.Reset();
        try
        {
            // Offline is reset in finally even if an assertion fails. It must be false before the
            // retry click, or the retry would fail again.
            RealNameManager.Instance.Offline = true;
            Program.Start();
            EngineHost.Run(1);
            Assert.Equal("网络错误, 请稍检查网络", Text("UIRoot/MessageBoxPanel/contentText"));
            Assert.Equal(Scenes.Loading, SceneManager.GetActiveScene().name);
        }
        finally
        {
            RealNameManager.Instance.Offline = false;
        }
        EngineHost.Click(Host.Find("UIRoot/MessageBoxPanel/btn"));
        Assert.False(UIManager.Instance.IsUIShow("MessageBoxPanel"));

        EngineHost.Run(3);
        Assert.Equal(Scenes.Main, SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PopupPanelKeepsTheCameraFromScrolling()
    {
        TestGame.Reset();
        Program.Start();
        EngineHost.Run(3);
        var camera = Camera.main.transform;
        // The PopupPanel type is handed to Host under its name before ShowUI opens it by that
        // name.
        Host.Panel<PopupPanel>("PopupPanel");
        UIManager.Instance.ShowUI("PopupPanel");
        var before = camera.position;

        // The same vertical drag must leave the camera still while the popup is open, and move it
        // once the popup is closed.
        EngineHost.Drag(new Vector2(540, 800), new Vector2(540, 1400), 10);
        EngineHost.Run(1);
        Assert.Equal(before, camera.position);

        UIManager.Instance.CloseUI("PopupPanel");
        EngineHost.Drag(new Vector2(540, 800), new Vector2(540, 1400), 10);
        EngineHost.Run(1);
        Assert.NotEqual(before, camera.position);
    }
}

/// <summary>
/// Gives the camera test a panel whose UIType is Popup; the constructor sets nothing else.
/// </summary>
public class PopupPanel : BaseUI
{
    public PopupPanel()
    {
        UIType = EUIType.Popup;
    }
}
