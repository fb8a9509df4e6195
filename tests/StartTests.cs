using System.IO;
using Project.Framework;
using Runtime.Commands;
using Runtime.Modules;
using Xunit;

public class StartTests
{
    [Fact]
    public void InitGameLoadsTablesAndFreshModels()
    {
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
        Singleton<CommandManager>.Instance.Execute(new DuckAITakeReward(), 25, () => called = true);

        Assert.True(called);
        var text = File.ReadAllText(Path.Combine(dir, "User.json"));
        Assert.Equal(mode == SaveService.SaveMode.Encoder, !text.StartsWith("{"));
        SaveService.Instance.InitData();
        var reread = new UserModel();
        reread.InitData();
        Assert.Equal(1025, reread.GetMoney());
    }
}
