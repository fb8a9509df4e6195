/*
 * Three test scenes are registered with SceneManager under build indexes 2, 3 and 4, each with its
 * own Build method. The prototype scene builds a Product prefab and a Line prefab whose stations
 * sit along a Bézier path, then hands the line prefab to a MainScene object. The web view scene
 * wires buttons to local HTML, a URL and scene navigation. The path examples scene builds paths
 * with followers, a marker placer, a path generated from waypoints and a spawner.
 */
using PathCreation;
using PathCreation.Examples;
using Runtime.Objects;
using Runtime.WebView;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The prototype line scene: MainScene builds a line from the LineObj prefab for each unlocked line.
/// Along the line's path: the material stations at 0 and 3, the process station at 6, the TestStation at the end.
/// </summary>
public static class PrototypeScene
{
    public const string Name = "Prototype";

    public static void Register()
    {
        // The index 2 here is what the web view scene's ToPrototype button passes to NavigateTo.
        SceneManager.Register(Name, 2, Build);
    }

    static void Build()
    {
        // This one Product prefab is shared by both material stations and by the process station.
        var product = EngineHost.Prefab("Product");
        product.AddComponent<SpriteRenderer>();
        product.AddComponent<BoxCollider2D>().size = new Vector2(0.6f, 0.6f);
        product.AddComponent<Product>();

        var line = EngineHost.Prefab("Line").AddComponent<LineObj>();
        line.pathCreator = Host.Make("Path", line.transform, typeof(PathCreator)).GetComponent<PathCreator>();
        // Five points: (0,0), (3,0) and (6,0) hold the stations, then the path drops to y -3 and
        // ends at (12,-3), where TestStation stands.
        line.pathCreator.bezierPath = new BezierPath(new[]
        {
            new Vector3(0, 0), new Vector3(3, 0), new Vector3(6, 0), new Vector3(9, -3), new Vector3(12, -3),
        });

        line.materialStation = Host.Make("MaterialStationObj", line.transform, typeof(MaterialStationObj)).GetComponent<MaterialStationObj>();
        line.materialStation.product = product;

        // A second material station of another type, with its own Animator; its productPos sits 3
        // units right of its origin.
        var old = Host.Make("MaterialStation", line.transform).AddComponent<MaterialStation>();
        old.ani = old.gameObject.AddComponent<Animator>();
        old.product = product;
        old.productPos = Host.Make("productPos", old.transform).transform;
        old.productPos.localPosition = new Vector3(3, 0);

        // Trigger sets localPosition, so (6,0) is relative to the line prefab wherever MainScene
        // places an instance.
        line.processStation = Trigger("ProcessStationObj", line.transform, new Vector3(6, 0)).AddComponent<ProcessStationObj>();
        line.processStation.productPrefab = product;
        line.processStation.ani = line.processStation.gameObject.AddComponent<Animator>();

        // TestStation gets a reference back to the line it ends.
        Trigger("TestStation", line.transform, new Vector3(12, -3)).AddComponent<TestStation>().line = line;

        // MainScene has no parent, so it is made as a scene object; its LinePrefab is the prefab,
        // not an instance.
        Host.Make("MainScene", null, typeof(MainScene)).GetComponent<MainScene>().LinePrefab = line.gameObject;
    }

    static GameObject Trigger(string name, Transform parent, Vector3 position)
    {
        // With a prefab parent, Host.Make creates the child as a prefab object as well.
        var go = Host.Make(name, parent);
        go.transform.localPosition = position;
        var box = go.AddComponent<BoxCollider2D>();
        box.size = Vector2.one;
        box.isTrigger = true;
        return go;
    }
}

/// <summary>
/// Web views and navigation: buttons open a local HTML file or text in a web view, or a URL through
/// WebViewManager; TopSceneManager counts down to its view; Navigator's buttons load scenes by build index.
/// </summary>
public static class WebViewScene
{
    public const string Name = "WebView";

    public static void Register()
    {
        SceneManager.Register(Name, 3, Build);
    }

    static void Build()
    {
        var local = Host.Make("LocalHTML").AddComponent<LocalHTMLSceneManager>();
        local.fileName = "index.html";
        // The HTML is set in code here, so LoadFromText has content to show without any file.
        local.htmlText = "<html><body><h1>Hello</h1></body></html>";
        Button("LoadFileButton", local.LoadFromFile);
        Button("LoadTextButton", local.LoadFromText);

        Host.Make("WebViewManager", null, typeof(WebViewManager));
        // The lambda reads WebViewManager.Instance at click time, after the manager object above
        // exists.
        Button("ShowUrlButton", () => WebViewManager.Instance.Show("https://example.com/"));

        // Host.Add fills TopSceneManager's unset fields first, so top.webview already exists as a
        // blank child when this setup renames it, adds the view and deactivates it.
        Host.Add<TopSceneManager>(Host.Make("Top"), top =>
        {
            top.webview.name = "TopWebView";
            var view = top.webview.AddComponent<UniWebView>();
            view.url = "https://example.com/top";
            view.loadOnStart = true;
            view.autoShowWhenLoadComplete = true;
            top.webview.SetActive(false);
        });

        var navigator = Host.Make("Navigator").AddComponent<Navigator>();
        // These indexes match the scene registrations: 0 is the loading scene Program.Start opens,
        // 2 the prototype, 4 the path examples.
        Button("ToLoading", () => navigator.NavigateTo(0), navigator.transform);
        Button("ToPrototype", () => navigator.NavigateTo(2), navigator.transform);
        Button("ToPathExamples", () => navigator.NavigateTo(4), navigator.transform);
    }

    static void Button(string name, UnityEngine.Events.UnityAction call, Transform parent = null)
    {
        Host.Make(name, parent, typeof(Button)).GetComponent<Button>().onClick.AddListener(call);
    }
}

/// <summary>
/// Path examples. Track: a straight path of length 10 along x with followers that loop, reverse and
/// stop (speed 4) and a placer putting markers every 3. Generated: a closed path built at start from
/// four waypoints, replacing its first path, with a follower on it. Spawner: a path and a follower
/// per spawn point.
/// </summary>
public static class PathExamplesScene
{
    public const string Name = "PathExamples";

    public static void Register()
    {
        SceneManager.Register(Name, 4, Build);
    }

    static void Build()
    {
        // The track is a straight path of length 10 along x, shared by the three followers and the
        // placer.
        var track = Path("Track", null, new Vector3(0, 0), new Vector3(10, 0));
        Follower("LoopFollower", track, EndOfPathInstruction.Loop, 4);
        Follower("ReverseFollower", track, EndOfPathInstruction.Reverse, 4);
        Follower("StopFollower", track, EndOfPathInstruction.Stop, 4);
        var placer = Host.Make("Placer").AddComponent<PathPlacer>();
        placer.pathCreator = track;
        placer.prefab = EngineHost.Prefab("Marker");
        placer.holder = Host.Make("Markers");

        var generated = Path("Generated", null, new Vector3(0, -4), new Vector3(4, -4));
        // The runner starts at (4,-4), the first path's end.
        Follower("Runner", generated, EndOfPathInstruction.Loop, 2).transform.position = new Vector3(4, -4);
        var generate = generated.gameObject.AddComponent<GeneratePathExample>();
        // The waypoints are children of the path object, at the corners of a 4 by 4 square.
        generate.waypoints = new[]
        {
            Waypoint(generated, 0, -4), Waypoint(generated, 4, -4), Waypoint(generated, 4, -8), Waypoint(generated, 0, -8),
        };

        var spawner = Host.Make("Spawner").AddComponent<PathSpawner>();
        // When a prefab object is passed, Path adds the PathCreator to it instead of making a new
        // scene object.
        spawner.pathPrefab = Path("SpawnedPath", EngineHost.Prefab("SpawnedPath"), new Vector3(0, 0), new Vector3(3, 1));
        spawner.followerPrefab = EngineHost.Prefab("SpawnedFollower").AddComponent<PathFollower>();
        spawner.followerPrefab.speed = 1;
        spawner.spawnPoints = new[] { Host.At("SpawnA", spawner.transform, 0, -12).transform, Host.At("SpawnB", spawner.transform, 0, -14).transform };
    }

    static PathCreator Path(string name, GameObject go, params Vector3[] points)
    {
        // go is null for scene paths, so a new object named name is made.
        var path = (go ?? Host.Make(name)).AddComponent<PathCreator>();
        path.bezierPath = new BezierPath(points);
        return path;
    }

    static PathFollower Follower(string name, PathCreator path, EndOfPathInstruction end, float speed)
    {
        var follower = Host.Make(name).AddComponent<PathFollower>();
        follower.pathCreator = path;
        follower.endOfPathInstruction = end;
        follower.speed = speed;
        return follower;
    }

    /// <summary>
    /// Every waypoint gets the same name, "Waypoint"; only their positions tell them apart.
    /// </summary>
    static Transform Waypoint(PathCreator path, float x, float y) => Host.At("Waypoint", path.transform, x, y).transform;
}
