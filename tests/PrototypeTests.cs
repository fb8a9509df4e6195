/*
 * Loads the prototype, web view and path example scenes directly, without the loading scene, and
 * checks what their scripts do over time. Load resets the game, registers all three scenes and
 * loads one. The prototype line test first starts a factory save, so its stations have levels to
 * read. One test crosses from the main game into the prototype scene and back, to check that saves
 * written there still load. The path tests trace follower positions and placed copies from speed,
 * time and path length.
 */
using System;
using System.Linq;
using PathCreation;
using PathCreation.Examples;
using Runtime.Modules;
using Runtime.Objects;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PrototypeTests
{
    /// <summary>
    /// Registers every scene a test might reach, so a navigator button can switch to one of the
    /// others.
    /// </summary>
    static void Load(string scene)
    {
        TestGame.Reset();
        PrototypeScene.Register();
        WebViewScene.Register();
        PathExamplesScene.Register();
        SceneManager.LoadScene(scene);
    }

    /// <summary>
    /// All products of one id now in the scene.
    /// </summary>
    static Product[] Products(int id) => UnityEngine.Object.FindObjectsOfType<Product>().Where(p => p.ProductId == id).ToArray();

    [Fact]
    public void PrototypeLineMakesProcessesAndTakesOffProducts()
    {
        TestGame.Reset();
        GameManager.Instance.InitGame();
        FactoryModel.Instance.AddFactory(1001);
        PrototypeScene.Register();
        SceneManager.LoadScene(PrototypeScene.Name);

        // 3.1 s just covers the 3 s cooldown, so each station has made exactly one product.
        EngineHost.Run(3.1f);
        // Both material stations made a product after the level's 3 s cooldown, shown with its picture.
        var made = Products(2001);
        Assert.Equal(2, made.Length);
        Assert.Equal("product_2001", made[0].GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("make", UnityEngine.Object.FindObjectOfType<MaterialStation>().ani.currentState);

        EngineHost.Run(1.5f);
        // Processed at x 6 into 2002 after the process animation, and moving on along the path.
        Assert.Equal("process", UnityEngine.Object.FindObjectOfType<ProcessStationObj>().ani.currentState);
        var output = Products(2002);
        Assert.NotEmpty(output);
        Assert.All(output, p => Assert.True(p.transform.position.x > 6f));
        // Process 1001 at level 1 adds rise 10 x valueMultiPara 1 to the input's price (x 1.5 on a rare roll).
        int price = made[0].Price + 10;
        Assert.All(output, p => Assert.Contains(p.Price, new[] { price, (int)Math.Round(price * 1.5) }));

        // Another 2.1 s lets the first outputs reach the end of the path.
        EngineHost.Run(2.1f);
        // The TestStation at the end took the first outputs off; only the next batch is left.
        Assert.Empty(Products(2002));
        Assert.Equal(2, UnityEngine.Object.FindObjectsOfType<Product>().Length);
    }

    [Fact]
    public void GameStartsAgainAfterThePrototypeWroteItsSaves()
    {
        var dir = ExtrasTests.StartMain();
        // Levels up the material station in the main game, so there is a save to carry over.
        Assert.True(EngineHost.Click(Host.Find("Line1001/MaterialPath/lvUpButton/button")));
        PrototypeScene.Register();
        SceneManager.LoadScene(PrototypeScene.Name);
        EngineHost.Step();
        // Claiming the task in the prototype scene writes task and money saves, which the restart
        // must read without errors.
        Assert.True(EngineHost.Click(Host.Find("UIRoot/TaskPanel/taskButton")));
        var money = UserModel.Instance.GetMoney();

        ExtrasTests.StartMain(dir);

        Assert.Empty(EngineHost.Errors);
        // The restart keeps the money recorded after the claim and has moved on to task 1002.
        Assert.Equal(money, UserModel.Instance.GetMoney());
        Assert.Equal(1002, TaskModel.Instance.GetCurTaskId());
    }

    [Fact]
    public void WebViewsLoadAndShowAndNavigatorLoadsByIndex()
    {
        Load(WebViewScene.Name);
        EngineHost.Click(GameObject.Find("LoadFileButton"));
        EngineHost.Click(GameObject.Find("LoadTextButton"));
        EngineHost.Click(GameObject.Find("ShowUrlButton"));

        // The shown views are taken in the order FindObjectsOfType returns them and matched to the
        // file, text and URL buttons.
        var views = UnityEngine.Object.FindObjectsOfType<UniWebView>().Where(v => v.isShown).ToArray();
        Assert.Equal("file://" + System.IO.Path.Combine(Application.streamingAssetsPath, "index.html"), views[0].loadedUrl);
        Assert.Equal("<html><body><h1>Hello</h1></body></html>", views[1].loadedHtml);
        Assert.Equal("https://example.com/", views[2].loadedUrl);

        var top = UnityEngine.Object.FindObjectOfType<TopSceneManager>();
        // After 3 s the countdown reads 7 s and the view is still hidden. After 7 more seconds it
        // has loaded the top page and shows.
        EngineHost.Run(3f);
        Assert.Equal("Show web view in 7s", top.countDownText.text);
        Assert.False(top.webview.activeSelf);
        EngineHost.Run(7f);
        var topView = top.webview.GetComponent<UniWebView>();
        Assert.Equal("https://example.com/top", topView.loadedUrl);
        Assert.True(topView.isShown);

        // The navigator button switches scenes at once, without a step.
        EngineHost.Click(GameObject.Find("Navigator/ToPathExamples"));
        Assert.Equal(PathExamplesScene.Name, SceneManager.GetActiveScene().name);
    }

    [Theory]
    [InlineData("LoopFollower", 2f)]
    [InlineData("ReverseFollower", 8f)]
    [InlineData("StopFollower", 10f)]
    public void FollowerLoopsReversesOrStopsAtTheEnd(string follower, float x)
    {
        Load(PathExamplesScene.Name);
        // 3 s at speed 4 on a path of length 10: 12 along it.
        EngineHost.Run(3f);
        var position = GameObject.Find(follower).transform.position;
        // Loop wraps 12 to 12 - 10 = 2, reverse comes back to 10 - 2 = 8, and stop stays at the
        // end, 10.
        Assert.Equal(x, position.x, 2);
        Assert.Equal(0f, position.y, 2);
    }

    [Fact]
    public void PlacerPutsCopiesAtTheSpacingAndRebuildsOnChange()
    {
        Load(PathExamplesScene.Name);
        // One step lets the placer build its copies: spacing 3 along the track gives x 0, 3, 6 and
        // 9.
        EngineHost.Step();
        var markers = GameObject.Find("Markers").transform;
        Assert.Equal(new[] { 0f, 3f, 6f, 9f }, markers.Cast<Transform>().Select(m => (float)Math.Round(m.position.x, 2)));

        // Assigning a new bezier path rebuilds the copies at once, leaving two on the shorter
        // path.
        GameObject.Find("Track").GetComponent<PathCreator>().bezierPath = new BezierPath(new[] { new Vector3(0, 0), new Vector3(6, 0) });
        Assert.Equal(2, markers.childCount);
    }

    [Fact]
    public void GeneratedPathRunsThroughItsWaypointsAndSpawnerMakesFollowers()
    {
        Load(PathExamplesScene.Name);
        var runner = GameObject.Find("Runner").transform;
        EngineHost.Step();
        // The runner stood at the second waypoint when the path was replaced, and goes on from there.
        var path = GameObject.Find("Generated").GetComponent<PathCreator>().path;
        // The generated path is longer than 16 and passes within 0.01 of each waypoint. Each
        // waypoint is checked by projecting it onto the path and back.
        Assert.True(path.length > 16f);
        foreach (var p in new[] { new Vector3(0, -4), new Vector3(4, -8), new Vector3(0, -8) })
        {
            Assert.True(Vector3.Distance(p, path.GetPointAtDistance(path.GetClosestDistanceAlongPath(p))) < 0.01f);
        }
        Assert.True(Vector3.Distance(runner.position, new Vector3(4, -4)) < 0.1f);

        // One path per spawn point, placed there, each with a follower on it.
        var spawned = UnityEngine.Object.FindObjectsOfType<PathFollower>().Where(f => f.name.StartsWith("SpawnedFollower")).ToArray();
        // One spawned follower per spawn point, in the order SpawnA, SpawnB, each starting near
        // its own path's origin.
        Assert.Equal(new[] { "SpawnA", "SpawnB" }, spawned.Select(f => f.pathCreator.transform.parent.name));
        Assert.All(spawned, f => Assert.True(Vector3.Distance(f.transform.position, f.pathCreator.transform.position) < 0.1f));
    }
}
