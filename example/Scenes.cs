/*
 * Registers the game's panels and scenes, and builds each scene's objects in code when that scene
 * is built. Register first sets up panels: its own, then MainLine's, then MainExtras'. It then
 * gives SceneManager a build callback for Loading with 0 and for Main with 1, and finally lets
 * three more scenes register themselves. Both build methods create objects through Host and add an
 * AudioManager. BuildMain also sets up the camera and then hands over to MainLine.Build and
 * MainExtras.Build.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The scenes the game loads, and the panels they show, as the engine's scene files would hold them.
/// </summary>
public static class Scenes
{
    public const string Loading = "LoadingScene";
    public const string Main = "TestScene2";

    public static void Register()
    {
        RegisterPanels();
        MainLine.RegisterPanels();
        MainExtras.RegisterPanels();
        SceneManager.Register(Loading, 0, BuildLoading);
        SceneManager.Register(Main, 1, BuildMain);
        PrototypeScene.Register();
        WebViewScene.Register();
        PathExamplesScene.Register();
    }

    static void BuildLoading()
    {
        Host.Make("LoadingScene", null, typeof(LoadingScene));
        AddAudio();
    }

    static void BuildMain()
    {
        var camera = Host.Make("Main Camera", null, typeof(Camera));
        camera.tag = "MainCamera";
        // An orthographic camera's size is half the height of its view in world units, so this
        // view is 13.34 units tall.
        camera.GetComponent<Camera>().orthographicSize = 6.67f;
        Host.Add<CameraController>(camera, c =>
        {
            c.m_camera = camera.GetComponent<Camera>();
            // Detaching top and bottom from the camera means moving the camera no longer moves
            // them, so they stay at world y 0 and y -20, 20 units apart.
            c.top.SetParent(null);
            c.top.position = new Vector3(0, 0, 0);
            c.bottom.SetParent(null);
            c.bottom.position = new Vector3(0, -20, 0);
        });
        AddAudio();
        Host.Make("GameScene", null, typeof(GameScene));
        MainLine.Build();
        MainExtras.Build();
    }

    static void AddAudio()
    {
        var audio = Host.Make("AudioManager");
        Host.Add<AudioManager>(audio);
    }

    static void RegisterPanels()
    {
        Host.Panel<LoadingPanel>("LoadingPanel");
        Host.Panel<CadpaPanel>("CadpaPanel");
        Host.Panel<MainPanel>("MainPanel", p => p.skillCDTime = 300);
        Host.Panel<TaskPanel>("TaskPanel", p =>
        {
            Host.Add<TaskInfoObj>(p.taskInfoText.gameObject);
            // Passing false keeps the text's local position and scale, so it keeps its layout
            // relative to the tip it now sits under.
            p.floatGoldInfo.priceTipText.transform.SetParent(p.floatGoldInfo.priceTip, false);
            p.floatGoldInfo.priceTip.gameObject.SetActive(false);
            p.floatGoldInfo.FloatTipOffsetY = 80;
            p.floatGoldInfo.FloatTipTime = 1;
            // The dialog line shows in the border of the dialog, the head that slides in.
            p.DialogBorder.SetParent(p.DialogObject, false);
            p.dialogText.transform.SetParent(p.DialogBorder, false);
            // Each TaskPanel gets its own copy from Coin, which CoinEffectMgr then clones once per
            // flying coin.
            p.coinEffectMgr.coin = Coin();
        });
        Host.Panel<TaskDetailPanel>("TaskDetailPanel");
        Host.Panel<MessageBoxPanel>("MessageBoxPanel");
        Host.Panel<MessageFloatPanel>("MessageFloatPanel");
        Host.Panel<RewardInfoPanel>("RewardInfoPanel");
        Host.Panel<TipPanel>("TipPanel");
    }

    /// <summary>A UI coin that flies to the money, as TaskPanel's and the fart worker's coins are.</summary>
    public static GameObject Coin()
    {
        // CoinEffectMgr reads UICurrencyCollect from every clone it makes, so that component must
        // stay on the prefab.
        var coin = EngineHost.Prefab("Coin");
        coin.AddComponent<RectTransform>();
        coin.AddComponent<CanvasGroup>();
        coin.AddComponent<UICurrencyCollect>();
        return coin;
    }
}
