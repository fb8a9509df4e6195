using Runtime.Tools;
using TalsaLix.StateMachine;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The main scene's ducks, gold box, chimney, pen, coin worker, eating worker, camera arrow and cheering
/// worker; the panels only these use; and a scene of the debug and sample scripts with the first skill button.
/// Layout: the first screen is x -3.75..3.75, the second 3.75..11.25; y runs from 0 down to -20.
/// </summary>
public static class MainExtras
{
    public const string Debug = "DebugScripts";

    public static void RegisterPanels()
    {
        Host.Panel<SettingPanel>("SettingPanel");
        Host.Panel<PrivacyPanel>("PrivacyPanel", p => p.gameObject.AddComponent<OpenURL>());
        Host.Panel<UserInfoQueryPanel>("UserInfoQueryPanel");
        Host.Panel<GoldBoxPanel>("GoldBoxPanel");
        SceneManager.Register(Debug, -1, BuildDebug);
    }

    public static void Build()
    {
        // Coin ducks spawn in the box and run between the polygon's points (world points: the spawn sits at the origin).
        var spawn = Host.Make("DuckSpawn");
        var area = spawn.AddComponent<BoxCollider2D>();
        area.offset = new Vector2(0, -16);
        area.size = new Vector2(4, 2);
        spawn.AddComponent<PolygonCollider2D>().points = new[] { new Vector2(-2, -15), new Vector2(2, -15), new Vector2(2, -17), new Vector2(-2, -17) };
        var duckAI = EngineHost.Prefab("DuckAI");
        duckAI.AddComponent<StateMachine>();
        duckAI.AddComponent<BoxCollider2D>();
        Host.Add<DuckAI1>(duckAI, d =>
        {
            Object.DestroyImmediate(d.polygonCollider2D.gameObject);
            d.polygonCollider2D = null;
            d.hpBar.transform.SetParent(d.BarNode, false);
            d.priceTipText.transform.SetParent(d.priceTip, false);
            d.priceTip.gameObject.SetActive(false);
        });
        spawn.AddComponent<DuckSpawn>().duckAI = duckAI;

        Host.Add<GoldBoxObject>(Host.At("GoldBoxObject", null, -3, -2));

        // A dropped duck: the chimney's and the pen's.
        var duck = EngineHost.Prefab("Duck");
        Host.Add<Duck>(duck);
        var chimney = Host.At("YancongObject", null, 6, -3).AddComponent<YancongObject>();
        chimney.duck = duck;
        chimney.dropPos = Host.At("dropPos", chimney.transform, 6, -4).transform;
        chimney.endPos = Host.At("endPos", chimney.transform, 9, -6).transform;
        chimney.effect = Host.Make("effect", chimney.transform, typeof(SkeletonAnimationController)).transform;
        var pen = Host.At("Yalan", null, -2, -18).AddComponent<Yalan>();
        pen.duck = duck;
        pen.dropPos = Host.At("dropPos", pen.transform, -2, -18).transform;
        pen.endPos = Host.At("endPos", pen.transform, 2, -19).transform;
        pen.ske = Host.Make("ske", pen.transform, typeof(SkeletonAnimationController)).GetComponent<SkeletonAnimationController>();
        pen.ske.gameObject.SetActive(false);

        // The fart-coin worker: its animation raises OnFart every 6 s; coins land in its box.
        var lajiao = Host.At("TukLajiao", null, 8, -10);
        lajiao.AddComponent<BoxCollider2D>().size = new Vector2(3, 1);
        var sceneCoin = EngineHost.Prefab("SceneCoin");
        sceneCoin.AddComponent<SpriteRenderer>();
        var fart = lajiao.AddComponent<TukLajiao>();
        fart.sceneCoin = sceneCoin;
        fart.Coin = Scenes.Coin();
        fart.posIdx = Host.At("posIdx", lajiao.transform, 8, -9.5f).transform;
        Clip(lajiao, 6, fart.OnFart);

        // The eating worker; a click on it plays its surprise.
        var eater = Host.At("TestTukEat", null, 9, -14);
        eater.AddComponent<Animator>();
        var eat = Host.Add<TestTukEat>(eater, e => e.info.transform.SetParent(e.dialog, false));
        eater.AddComponent<TukEatClips>();
        eater.AddComponent<Button>().onClick.AddListener(eat.ShowSurprise);

        Host.At("MoveCameraArrow", null, 3.3f, -6.67f).AddComponent<MoveCameraArrow>().cameraController = Camera.main.GetComponent<CameraController>();

        // A worker that cheers while a skill speeds the products.
        var cheer = Host.At("JiayouWorker", null, -3, -8);
        cheer.AddComponent<Spine.Unity.SkeletonAnimation>();
        Host.Make("Effect", cheer.transform);
        cheer.AddComponent<JiayouWorker>();
    }

    // The debug and sample scripts, each with what its code reads; buttons call what the inspector wired.
    static void BuildDebug()
    {
        Host.Make("Main Camera", null, typeof(Camera)).tag = "MainCamera";
        Host.Add<AudioManager>(Host.Make("AudioManager"));
        Host.Make("TestAI", null, typeof(SkeletonAnimationController), typeof(TestAI));
        Host.Add<TestAni>(Host.Make("TestAni"));
        Host.Make("test", null, typeof(test));
        // The first skill button, ungated: a debug fever.
        Host.Add<GlobalSkillUI>(Host.At("GlobalSkillUI", null, -3, -1), g => g.skillCDTime = 5);
        Host.Make("UIDesign", null, typeof(UIDesign));
        Host.Make("MaterialMaker", null, typeof(MaterialMaker)).GetComponent<MaterialMaker>().MakerTime = 2;
        var canvas = Host.Make("Canvas", null, typeof(RectTransform), typeof(Canvas));
        var dropdown = Host.Add<DropdownSample>(Host.Make("DropdownSample", canvas.transform));
        Wire(Host.Make("SelectButton", dropdown.transform), dropdown.OnButtonClick);
        var coin = Host.Make("CoinShake", canvas.transform, typeof(RectTransform), typeof(CoinShake), typeof(ButtonScale));
        coin.transform.position = new Vector3(100, 100);
        Wire(coin, coin.GetComponent<CoinShake>().Shake);
        Host.Make("LightRotate", canvas.transform, typeof(RectTransform), typeof(LightRotate));
        Host.Make("DongyuanUI", canvas.transform, typeof(DongyuanUI));
        var fire = Host.Make("FireEffect", null, typeof(FireEffect));
        Wire(fire, fire.GetComponent<FireEffect>().Stop);
        var lvUp = Host.Make("LvUpEffect", null, typeof(SkeletonAnimationController), typeof(LvUpEffect));
        Wire(lvUp, lvUp.GetComponent<LvUpEffect>().Play);
    }

    static void Wire(GameObject go, UnityAction call)
    {
        go.AddComponent<Button>().onClick.AddListener(call);
    }

    // An animator's looping clip whose one event calls back the object's script.
    static void Clip(GameObject go, float length, UnityAction onEvent)
    {
        var clip = go.AddComponent<ClipEvent>();
        clip.length = length;
        clip.onEvent.AddListener(onEvent);
    }
}

/// <summary>The host's stand-in for a looping animation clip with one event: raises it once a cycle.</summary>
public class ClipEvent : MonoBehaviour
{
    public float length = 1f;
    public UnityEvent onEvent = new UnityEvent();
    float time;

    void Update()
    {
        time += Time.deltaTime;
        if (time < length) return;
        time -= length;
        onEvent.Invoke();
    }
}

/// <summary>
/// The eating worker's animator controller, as its asset holds it: entering the Surprise or Tu state
/// (the bools TestTukEat sets) plays the clip whose event calls ShowSurprise or ShowTu.
/// </summary>
public class TukEatClips : MonoBehaviour
{
    bool surprise, tu;

    void Update()
    {
        var eat = GetComponent<TestTukEat>();
        if (On("Surprise") && !surprise) eat.ShowSurprise();
        if (On("Tu") && !tu) eat.ShowTu();
        surprise = On("Surprise");
        tu = On("Tu");
    }

    bool On(string name) => GetComponent<Animator>().parameters.TryGetValue(name, out var v) && (bool)v;
}
