/*
 * Drives the game through the loading scene and checks the side features of the main scene: the
 * coin duck, the gold box and its cooldown, the settings and audio switches, camera scrolling and
 * its limits, chimney ducks, scene coins and the debug scene's scripts. Each test begins with
 * StartMain, which resets the game and runs three seconds so the main scene is up. Tests of
 * persistence call it a second time with the folder the first call returned, so the second run
 * reads the first run's saves. Small helpers find objects by path, match visible texts and read
 * the money.
 */
using System.Linq;
using Project.Framework;
using Runtime.Modules;
using Runtime.Tools;
using UnityEngine;
using Xunit;

/// <summary>Ducks, gold box, settings, camera, coins and the small scripts (jobs J10, J11, J13-J16, J21).</summary>
public class ExtrasTests
{
    /// <summary>The game started through the loading scene, in a fresh save folder or in dir; returns the folder.</summary>
    internal static string StartMain(string dir = null)
    {
        // Reset runs first and hands back a new save folder. Only after it is persistentDataPath
        // pointed at dir, so a later start reads the saves an earlier start wrote there.
        var fresh = TestGame.Reset();
        if (dir != null) Application.persistentDataPath = dir;
        Program.Start();
        // Three seconds of frames carry the game from the loading scene into the main scene.
        EngineHost.Run(3);
        return dir ?? fresh;
    }

    /// <summary>
    /// Fails the test, naming the path, when no object handles the click.
    /// </summary>
    static void Click(string path) => Assert.True(EngineHost.Click(Host.Find(path)), path);
    /// <summary>
    /// Visible texts come as "path: text", so matching the end after ": " finds a label by its
    /// whole text, whatever object shows it.
    /// </summary>
    static bool Shows(string text) => Host.VisibleTexts().Any(t => t.EndsWith(": " + text));
    static int Money => UserModel.Instance.GetMoney();
    /// <summary>
    /// Null while no coin duck is in the scene, which the tests use to see it leave and come back.
    /// </summary>
    static DuckAI1 CoinDuck => Object.FindObjectOfType<DuckAI1>();
    /// <summary>
    /// The null-conditional turns a missing gold box into null instead of an exception.
    /// </summary>
    static Transform Box => Host.Find("GoldBoxObject/goldBox")?.transform;

    [Fact]
    public void CoinDuckSpawnsRunsAndPaysOnItsThirdClick()
    {
        StartMain();
        // 8.5 s is enough for the duck to appear. The next 12 s check that it moves yet stays
        // inside its collider's bounds, with 0.01 of slack.
        EngineHost.Run(8.5f);
        var duck = CoinDuck;
        var start = duck.transform.position;
        EngineHost.Run(12);
        Assert.NotEqual(start, duck.transform.position);
        var area = duck.polygonCollider2D.bounds;
        Assert.InRange(duck.transform.position.x, area.min.x - 0.01f, area.max.x + 0.01f);

        var money = Money;
        for (int i = 0; i < 3; i++) EngineHost.Click(duck.gameObject);
        // The reward is 7 plus the sum of all station levels from GetAllLv.
        Assert.Equal(money + 7 + FactoryModel.Instance.GetAllLv(), Money);
        // The floating label shows exactly the amount just added to the money.
        Assert.True(Shows("+" + (Money - money)));
        EngineHost.Run(0.5f);
        // Half a second after the kill the duck is gone, and 8.5 s later a new one has spawned.
        Assert.Null(CoinDuck);
        EngineHost.Run(8.5f);
        Assert.NotNull(CoinDuck);
    }

    [Fact]
    public void DuckHpTakesThreeClicksAndRewardCountsEveryStationLevel()
    {
        StartMain();
        // Two material level-ups raise the level sum that the duck reward adds to its base of 7.
        FactoryModel.Instance.LvUpMaterialStation(1001, 1001);
        FactoryModel.Instance.LvUpMaterialStation(1001, 1001);
        EngineHost.Run(8.5f);
        var duck = CoinDuck;
        var money = Money;
        EngineHost.Click(duck.gameObject);
        EngineHost.Click(duck.gameObject);
        // Two clicks pay nothing yet, and the bar shows the one third of three hit points left.
        Assert.Equal(money, Money);
        Assert.Equal(1f / 3, duck.hpBar.fillAmount, 3);
        EngineHost.Click(duck.gameObject);
        EngineHost.Click(duck.gameObject);
        // The fourth click pays nothing more, so the reward is counted once: 7 plus the level
        // terms the test expects after the two level-ups, 4 and 2.
        Assert.Equal(money + 7 + 4 + 2, Money);
        Assert.Equal(0f, duck.hpBar.fillAmount);
    }

    /// <summary>
    /// Finishes the current task again and again until the current id reaches id; when it is
    /// already there, no task is finished. The FinishTask message and one step then let listeners
    /// such as the gold box react.
    /// </summary>
    static void ReachTask(int id)
    {
        while (TaskModel.Instance.GetCurTaskId() < id) TaskModel.Instance.FinishTask(TaskModel.Instance.GetCurTaskId());
        MsgCenter.Instance.Send(MsgType.FinishTask);
        EngineHost.Step();
    }

    [Fact]
    public void GoldBoxOpensItsPanelAndTakePaysATenth()
    {
        StartMain();
        ReachTask(1005);
        // Task 1005 shows the box with a 60 s countdown, and two seconds later it reads 58 s.
        Assert.True(Shows("60s"));
        EngineHost.Run(2);
        Assert.True(Shows("58s"));

        // Expected take is a tenth of 1000 plus 15 times the current time earnings.
        // Convert.ToInt32 rounds a half to the even neighbour, so 1005 / 10 = 100.5 would give
        // 100.
        var gold = System.Convert.ToInt32((1000 + 15 * UIHelper.Instance.CurTimeEarnGold) / 10.0);
        Click("GoldBoxObject/goldBox/goldBox");
        // Clicking the box hides it at once; its panel opens on the next step.
        Assert.Null(Box);
        EngineHost.Step();
        var money = Money;
        Click("UIRoot/GoldBoxPanel/takeButton");
        EngineHost.Step();
        Assert.Equal(money + gold, Money);
        Assert.NotNull(Host.Find("UIRoot/RewardInfoPanel"));
        // Taking starts the ad-box cooldown at about 360 s; the range leaves room for time that
        // passes during the steps.
        Assert.InRange(CDModel.Instance.GetAdBoxCdResidueSecond(), 358, 360);
    }

    [Fact]
    public void GoldBoxWaitsForTask1005AndItsCooldownAcrossRestarts()
    {
        var dir = StartMain();
        // At task 1004 the box is still absent; it appears only once task 1005 is current.
        ReachTask(1004);
        Assert.Null(Box);
        ReachTask(1005);
        Assert.NotNull(Box);
        // When its 60 s countdown runs out, the box goes away.
        EngineHost.Run(61);
        Assert.Null(Box);

        // Restarting in the same folder keeps the task and the hidden box. The box stays hidden
        // through 300 s and is back within a further 61 s.
        StartMain(dir);
        Assert.Equal(1005, TaskModel.Instance.GetCurTaskId());
        Assert.Null(Box);
        EngineHost.Run(300);
        Assert.Null(Box);
        EngineHost.Run(61);
        Assert.NotNull(Box);
    }

    [Fact]
    public void SettingsToggleSoundAndMusicAndPrivacyLinksOpen()
    {
        StartMain();
        // Each panel opens on the step after its button is clicked.
        Click("UIRoot/MainPanel/settingBtn");
        EngineHost.Step();
        Click("UIRoot/SettingPanel/soundBtn");
        Click("UIRoot/SettingPanel/musicBtn");
        // One click on each switch turns both off: the sound-off icon shows, the music-on icon is
        // gone, and both players are muted.
        Assert.NotNull(Host.Find("UIRoot/SettingPanel/soundOff"));
        Assert.Null(Host.Find("UIRoot/SettingPanel/musicOn"));
        Assert.Equal(0, AudioManager.Instance.SoundPlayer.volume);
        Assert.Equal(0, AudioManager.Instance.MusicPlayer.volume);

        Click("UIRoot/SettingPanel/privacyBtn");
        EngineHost.Step();
        Click("UIRoot/PrivacyPanel/privacyPolicy");
        Assert.Contains("https://docs.example/policy/privacy-policy.html", EngineHost.OpenedUrls);
        Click("UIRoot/PrivacyPanel/queryUserInfo");
        EngineHost.Step();
        Assert.True(Shows("已实名"));
        // Clicking each panel's background closes it, innermost first; the settings panel is gone
        // after one more step.
        Click("UIRoot/UserInfoQueryPanel");
        Click("UIRoot/PrivacyPanel");
        Click("UIRoot/SettingPanel");
        EngineHost.Step();
        Assert.Null(Host.Find("UIRoot/SettingPanel"));
    }

    [Fact]
    public void SoundAndMusicStartOnAndTheirSwitchesOutliveARestart()
    {
        var dir = StartMain();
        Assert.True(AudioManager.Instance.IsSoundOn);
        Assert.True(AudioManager.Instance.IsMusicOn);
        // On a fresh save both switches are on, and the music switch is stored in PlayerPrefs as
        // 1.
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
        AudioManager.Instance.SetMusicOn(false);

        // Music off outlives the restart and mutes its player while sound stays on; turning music
        // on again restores volume 1.
        StartMain(dir);
        Assert.True(AudioManager.Instance.IsSoundOn);
        Assert.False(AudioManager.Instance.IsMusicOn);
        Assert.Equal(0, AudioManager.Instance.MusicPlayer.volume);
        AudioManager.Instance.SetMusicOn(true);
        Assert.Equal(1, AudioManager.Instance.MusicPlayer.volume);
    }

    [Fact]
    public void CameraScrollsCoastsAndMovesAScreenSideways()
    {
        StartMain();
        var cam = Camera.main.transform;
        // A 200-pixel upward drag over ten frames moves the camera down; the check is to one
        // decimal place.
        EngineHost.Drag(new Vector2(500, 800), new Vector2(500, 1000), 10);
        var released = cam.position.y;
        Assert.Equal(-6.67f - 1.78f, released, 1);
        // After release the camera coasts on, more than another 0.5 downward within a second.
        EngineHost.Run(1);
        Assert.True(cam.position.y < released - 0.5f);

        // Each side button moves the camera 7.5 across in under 0.6 s, and the arrow in the scene
        // does the same as the right button.
        Click("UIRoot/MainPanel/rightButton");
        EngineHost.Run(0.6f);
        Assert.Equal(7.5f, cam.position.x, 3);
        Click("UIRoot/MainPanel/leftButton");
        EngineHost.Run(0.6f);
        Assert.Equal(0f, cam.position.x, 3);
        Click("MoveCameraArrow");
        EngineHost.Run(0.6f);
        Assert.Equal(7.5f, cam.position.x, 3);
    }

    [Fact]
    public void CameraStaysBetweenTopAndBottom()
    {
        StartMain();
        var cam = Camera.main;
        // Two full-height drags each way push the camera against its limits. After two seconds of
        // coasting, its view edge rests on y -20 at the bottom and on y 0 at the top.
        EngineHost.Drag(new Vector2(500, 0), new Vector2(500, 1900), 5);
        EngineHost.Drag(new Vector2(500, 0), new Vector2(500, 1900), 5);
        EngineHost.Run(2);
        Assert.Equal(-20f + cam.orthographicSize, cam.transform.position.y, 3);
        EngineHost.Drag(new Vector2(500, 1900), new Vector2(500, 0), 5);
        EngineHost.Drag(new Vector2(500, 1900), new Vector2(500, 0), 5);
        EngineHost.Run(2);
        Assert.Equal(0f - cam.orthographicSize, cam.transform.position.y, 3);
    }

    [Fact]
    public void ChimneyAndPenDropDucksThatWalkToTheirEnds()
    {
        StartMain();
        // Clicking the chimney drops one unparented duck at (6, -4), turns on the effect and plays
        // the duck sound.
        Click("YancongObject");
        var duck = Object.FindObjectsOfType<Duck>().Single(d => d.transform.parent == null);
        Assert.Equal(new Vector3(6, -4), duck.transform.position);
        Assert.True(Host.Find("YancongObject/effect").activeSelf);
        Assert.Contains(AudioManager.Instance.SoundPlayer.oneShots, c => c.name == "ducksound");
        EngineHost.Run(2.5f);
        Assert.True(duck.transform.position.x > 6.5f);
        EngineHost.Run(3.5f);
        // Unity's overloaded == reports a destroyed object as null, which Assert.Null would not
        // see, so the check compares with null directly.
        Assert.True(duck == null);
        // The walking duck is replaced by one parented under Yalan.
        Assert.Contains(Object.FindObjectsOfType<Duck>(), d => d.transform.parent == Host.Find("Yalan").transform);
    }

    [Fact]
    public void FartCoinsFlyToTheMoneyAndTheEaterTalks()
    {
        StartMain();
        // After 6.1 s a scene coin has appeared.
        EngineHost.Run(6.1f);
        Assert.NotNull(Host.Find("SceneCoin(Clone)"));
        // Clicking TukLajiao turns the scene coin into a UI coin under CoinParent, which flies off
        // and is destroyed within 1.3 s.
        Click("TukLajiao");
        EngineHost.Step();
        Assert.Null(Host.Find("SceneCoin(Clone)"));
        var coin = Host.Find("UIRoot/CoinParent/Coin(Clone)").transform;
        EngineHost.Run(1.3f);
        Assert.True(coin == null);

        // The TukLazy message shows its dialog line, which hides again within 2.1 s.
        MsgCenter.Instance.Send(MsgType.TukLazy);
        Assert.True(Shows("好像有兔在偷懒..."));
        EngineHost.Run(2.1f);
        Assert.Null(Host.Find("TestTukEat/dialog"));
        // the Tu state (key C, which also makes a worker lazy) plays the clip that calls ShowTu
        Host.Find("TestTukEat").GetComponent<Animator>().SetBool("Tu", true);
        EngineHost.Step();
        Assert.True(Shows("吃太多了。。。"));
    }

    [Fact]
    public void FirstSkillButtonBoostsForTwentySeconds()
    {
        StartMain();
        // The main scene has no skill button, so the test resets and loads the debug scene, which
        // has one.
        Assert.Null(Host.Find("GlobalSkillUI/skillButton"));
        TestGame.Reset();
        Scenes.Register();
        UnityEngine.SceneManagement.SceneManager.LoadScene(MainExtras.Debug);
        EngineHost.Step();
        Click("GlobalSkillUI/skillButton");
        // The click starts a 20 s boost. The button is still there at 19.5 s, gone at 20.1 s with
        // the earn panel shown, and back within five more seconds.
        Assert.Equal(2f, SkillManager.Instance.ProductMoveSpeed);
        EngineHost.Run(19.5f);
        Assert.NotNull(Host.Find("GlobalSkillUI/skillButton"));
        EngineHost.Run(0.6f);
        Assert.Null(Host.Find("GlobalSkillUI/skillButton"));
        Assert.NotNull(Host.Find("UIRoot/DongyuanEarnPanel"));
        EngineHost.Run(5);
        Assert.NotNull(Host.Find("GlobalSkillUI/skillButton"));
    }

    [Fact]
    public void DebugScriptsAnswerTheirKeysClicksAndTimers()
    {
        StartMain();
        // The console command switches to the debug scene. There, key A sets an animation and a
        // skin and opens the tip panel.
        Program.Command("scene " + MainExtras.Debug);
        EngineHost.PressKey(KeyCode.A);
        Assert.Equal("idletomake", Host.Find("TestAI").GetComponent<SkeletonAnimationController>().GetAniName());
        Assert.Equal("sk2", Host.Find("TestAni/skeletonAnimationController").GetComponent<Spine.Unity.SkeletonAnimation>().skeleton.Skin.Name);
        Assert.NotNull(Host.Find("UIRoot/TipPanel"));

        // The sample button prints the selected values; with nothing changed it shows 0 - 0.
        Click("Canvas/DropdownSample/SelectButton");
        Assert.True(Shows("Selected values:\n0 - 0"));
        // Clicking the fire effect removes it on the next step.
        Click("FireEffect");
        EngineHost.Step();
        Assert.Null(Host.Find("FireEffect"));
    }
}
