using System.Collections.Generic;
using Runtime.Objects;
using Runtime.Tools;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main scene's production line, factory 1001 line 1001, as its scene and prefabs hold it.
/// Layout: the belt runs down at x -1.5 past the material worker and the process workers (right of
/// it, one every 0.75 down); after the last process path it turns right into the first pack station;
/// boxes go down through the second into the storage; workers carry the money to the trucks on the
/// right, which drive down and back.
/// </summary>
public static class MainLine
{
    /// <summary>
    /// BeltX is the belt's x and WorkerX the workers' column. TukPrefab offsets by BeltX - WorkerX
    /// = -1.1, so a worker standing at WorkerX reaches the belt.
    /// </summary>
    const float BeltX = -1.5f, WorkerX = -0.4f, WorkerStep = 0.75f;

    /// <summary>
    /// These stay null until RegisterPrefabs runs, and every builder below reads them.
    /// </summary>
    static GameObject lvUpEffect, floatTip;
    /// <summary>
    /// Keyed by mood name. Mood reads all six keys with the indexer, so a missing key throws; a
    /// second Build overwrites the entries.
    /// </summary>
    static readonly Dictionary<string, GameObject> moods = new Dictionary<string, GameObject>();

    /// <summary>The panels only the line's jobs show.</summary>
    public static void RegisterPanels()
    {
        // Host.Panel registers each under "Prefabs/UI/" + name.
        Host.Panel<GoldLackAdPanel>("GoldLackAdPanel");
        Host.Panel<DongyuanEarnPanel>("DongyuanEarnPanel");
    }

    public static void Build()
    {
        // Must run first: LvUpButton, Mood and the path setup read lvUpEffect, floatTip and moods.
        RegisterPrefabs();
        var root = Host.Make("Line1001");
        var line = root.AddComponent<LinePathRootObj>();
        line.factoryId = 1001;
        line.lineId = 1001;

        // The material path: its block stands at station, its belt runs from the path's top to bottom.
        var materialPath = Host.At("MaterialPath", root.transform, BeltX, -1f);
        // The bottom and targetPos both sit at BeltX, y -2.5, so this path is vertical and ends
        // where the process paths start.
        PathObj(materialPath, -2.5f, BeltX, false);
        var material = materialPath.AddComponent<MaterialPathLIneObj>();
        material.station = Host.At("station", materialPath.transform, WorkerX, -1.6f).transform;
        material.lvUpButton = LvUpButton(materialPath.transform, 1.5f, -1.6f);
        material.LvUpEffect = lvUpEffect;

        // The process paths, in LineTable order; each grows down by one worker step, pushing what lies below.
        var paths = new List<GameObject>();
        // top is the y that every process path here uses, and it is later handed to
        // BuildBoxStation as the belt's end.
        float top = -2.5f;
        foreach (int id in new[] { 1001, 1002, 1003 })
        {
            var path = Host.At("ProcessPath" + id, root.transform, BeltX, top);
            // Only path 1003 gets targetPos at x 1 and IsHorizontal, which turns the belt right
            // toward the first pack station at x 1.8.
            var last = id == 1003;
            var pathObj = PathObj(path, top, last ? 1f : BeltX, last);
            var process = path.AddComponent<ProcessPathLineObj>();
            // The station is centred half a step above top: -2.5 + 0.375 = -2.125, with a sprite
            // of 1 by 0.75.
            var station = Host.At("station", path.transform, WorkerX, top + WorkerStep / 2);
            station.AddComponent<SpriteRenderer>().size = new Vector2(1f, WorkerStep);
            process.station = station.transform;
            // Each list starts with the path's own bottom and targetPos. Every earlier path then
            // gets this path appended, so after the loop 1001 holds bottom, targetPos,
            // ProcessPath1002, ProcessPath1003 and then BoxStation.
            process.bottomObjs = new List<Transform> { pathObj.bottom, pathObj.targetPos };
            foreach (var before in paths) before.GetComponent<ProcessPathLineObj>().bottomObjs.Add(path.transform);
            paths.Add(path);
            // The operation, its level-up button, the unlock button and that button's Button all
            // share the point (1.5, top - 0.4) = (1.5, -2.9).
            process.processOperationObj = Host.At("operation", path.transform, 1.5f, top - 0.4f).AddComponent<ProcessOperationObj>();
            process.processOperationObj.lvUpButton = LvUpButton(process.processOperationObj.transform, 1.5f, top - 0.4f);
            var unlock = Host.At("unlockButton", process.processOperationObj.transform, 1.5f, top - 0.4f).AddComponent<ProcessUnlockButton>();
            unlock.button = Host.At("button", unlock.transform, 1.5f, top - 0.4f).AddComponent<Button>();
            unlock.costText = Host.Make("costText", unlock.transform).AddComponent<TextMeshProUGUI>();
            process.processOperationObj.unlockButton = unlock;
            process.LvUpEffect = lvUpEffect;
            // Only the first process path gets a manager, of type Process.
            if (id == 1001) Manager(ManagerType.Process, path.transform, 2.8f, top - 0.4f);
        }
        var boxStation = Host.Make("BoxStation", root.transform);
        // Appended after the loop, so BoxStation is always the last entry in each process path's
        // bottomObjs.
        foreach (var path in paths) path.GetComponent<ProcessPathLineObj>().bottomObjs.Add(boxStation.transform);
        BuildBoxStation(boxStation, top);

        var moving = Host.Make("MovingLines", root.transform).AddComponent<MovingLinesObject>();
        moving.line = EngineHost.Prefab("line");
        moving.line.AddComponent<SpriteRenderer>();
    }

    // Pack stations, storage and the trans station with its workers and trucks; y is the belt's end.
    static void BuildBoxStation(GameObject go, float y)
    {
        // With y = -2.5, targetPos1 lands at (1.8, -4.1) and targetPos2 at (1.8, -5.1), the
        // storage's point.
        go.transform.position = new Vector3(0, y);
        var box = go.AddComponent<BoxStation>();
        box.targetPos1 = Host.At("targetPos1", go.transform, 1.8f, y - 1.6f).transform;
        box.targetPos2 = Host.At("targetPos2", go.transform, 1.8f, y - 2.6f).transform;

        var pack1 = Spine(Host.At("PackStation1", go.transform, 1.8f, y));
        Trigger(pack1, 0.6f, 0.6f);
        pack1.AddComponent<PackStation1>().openedBox = BoxPrefab("OpenedBox", "Untagged");
        var pack2 = Spine(Host.At("PackStation2", go.transform, 1.6f, y - 0.9f));
        Trigger(pack2, 1.2f, 0.4f);
        // The two box prefabs differ in tag: OpenedBox stays Untagged, while PackedBox carries the
        // "PackedBox" tag.
        pack2.AddComponent<PackStation2>().openedBox = BoxPrefab("PackedBox", "PackedBox");
        Manager(ManagerType.Pack, go.transform, 3f, y - 0.9f);
        box.lvUpButton = LvUpButton(go.transform, 0.2f, y - 0.9f);
        box.LvUpEffect = lvUpEffect;

        var storageGo = Host.At("Storage", go.transform, 1.8f, y - 2.6f);
        Trigger(storageGo, 0.8f, 0.6f);
        var storage = storageGo.AddComponent<PackStatingStorage>();
        storage.text = Host.Make("text", storageGo.transform).AddComponent<TextMeshProUGUI>();
        storage.boxes = new List<Transform>();
        // MaxBoxNum is read from the component just added, so the count of box slots follows that
        // class.
        for (int i = 0; i < storage.MaxBoxNum; i++) storage.boxes.Add(Host.Make("box" + i, storageGo.transform).transform);
        storage.WorkerPos = Host.At("WorkerPos", storageGo.transform, 2.4f, y - 2.6f).transform;

        var transGo = Host.Make("TransStation", go.transform);
        var trans = transGo.AddComponent<TransStationObj>();
        trans.workerList = new List<Worker>();
        trans.truckList = new List<Truck>();
        var truckTarget = Host.At("truckTarget", transGo.transform, 3.2f, y - 8f).transform;
        // Three workers and three trucks, paired by index. With y = -2.5, the trucks stand at y
        // -6, -6.8 and -7.6, all with the same truckTarget at (3.2, -10.5).
        for (int i = 0; i < 3; i++)
        {
            var workerGo = Spine(Host.At("Worker" + i, transGo.transform, 2.4f + 0.2f * i, y - 3.3f));
            var worker = workerGo.AddComponent<Worker>();
            worker.box = storageGo.transform;
            worker.idlePos = Host.At("idlePos" + i, transGo.transform, 2.4f + 0.2f * i, y - 3.3f).transform;
            trans.workerList.Add(worker);

            var truck = Host.At("Truck" + i, transGo.transform, 3.2f, y - 3.5f - 0.8f * i).AddComponent<Truck>();
            truck.targetTransform = truckTarget;
            truck.trail = Host.At("trail", truck.transform, 2.9f, y - 3.5f - 0.8f * i).transform;
            truck.QicheTuk = Spine(Host.Make("QicheTuk", truck.transform)).transform;
            truck.QicheTuk.gameObject.AddComponent<QicheTuk>();
            truck.boxes = new List<Transform>();
            for (int b = 0; b < truck.MaxBoxNum; b++) truck.boxes.Add(Host.Make("box" + b, truck.transform).transform);
            // Fill runs after the hand-set fields, so it keeps them and only adds blank children;
            // priceTip and priceTipText come from Fill and are nested just after.
            Host.Fill(truck);
            truck.priceTipText.transform.SetParent(truck.priceTip, false);
            trans.truckList.Add(truck);
        }
        Manager(ManagerType.Trans, transGo.transform, 3f, y - 3.3f);
        trans.lvButton = Host.At("lvButton", transGo.transform, 0.2f, y - 3f).AddComponent<Button>();
        trans.lvupObj = Spine(Host.At("lvupObj", transGo.transform, 0.2f, y - 3f)).transform;
        trans.lvupObj.gameObject.AddComponent<LvUpEffect>();
        trans.lvupObj.gameObject.SetActive(false);
        // Filled last, so the lists, lvButton and lvupObj set above are kept.
        Host.Fill(trans);
    }

    static void RegisterPrefabs()
    {
        // All MoodObj instances built by Mood share these six prefab objects.
        foreach (var mood in new[] { "bored", "cheer", "happy", "hot", "tired", "lazy" }) moods[mood] = Spine(EngineHost.Prefab(mood));
        lvUpEffect = Spine(EngineHost.Prefab("LvUpEffect"));
        lvUpEffect.AddComponent<LvUpEffect>();
        floatTip = EngineHost.Prefab("FloatTip");
        floatTip.AddComponent<RectTransform>();

        Host.Prefab<TestProduct>("Prefabs/TestProduct");
        // Resources.Register returns the registered object, which TukPrefab then turns into a
        // worker. Tuk1 has no mood; Tuk2 to Tuk4 do.
        for (int i = 1; i <= 4; i++) TukPrefab(Resources.Register("Prefabs/Tuk" + i, EngineHost.Prefab("Tuk" + i)), i > 1);

        var materialBlock = EngineHost.Prefab("MaterialBlock_1001");
        Resources.Register("Prefabs/Blocks/MaterialBlock_1001", materialBlock);
        materialBlock.AddComponent<MaterialBlock>();
        // The parent is a prefab, not a scene object, so Host.Make creates this child through
        // EngineHost.Prefab as well.
        TukPrefab(Host.Make("Tuk1", materialBlock.transform), false);
        foreach (int id in new[] { 1001, 1002, 1003 })
        {
            var block = EngineHost.Prefab("ProcessBlock_" + id);
            Resources.Register("Prefabs/Blocks/ProcessBlock_" + id, block);
            var process = block.AddComponent<ProcessBlock>();
            TukPrefab(Host.Make("Tuk", block.transform), true);
            // Each process block gets a worker with a mood and an appear effect that starts
            // hidden.
            process.tukAppearEffect = Spine(Host.Make("tukAppearEffect", block.transform)).GetComponent<SkeletonAnimationController>();
            process.tukAppearEffect.gameObject.SetActive(false);
        }
    }

    // A worker: its trigger covers the belt beside it, pos2 is where its output goes on the belt.
    static Tuk TukPrefab(GameObject go, bool withMood)
    {
        // The offset is (-1.1, 0), so the 0.5 by 0.5 trigger covers the belt beside the worker.
        // pos2 uses the same x shift, 0.35 lower.
        Trigger(go, 0.5f, 0.5f).offset = new Vector2(BeltX - WorkerX, 0);
        var tuk = go.AddComponent<Tuk>();
        tuk.skeletonAnimation = Spine(Host.Make("skeleton", go.transform)).GetComponent<SkeletonAnimation>();
        tuk.pos2 = Host.Make("pos2", go.transform).transform;
        tuk.pos2.localPosition = new Vector3(BeltX - WorkerX, -0.35f);
        if (withMood) tuk.mood = Mood(go.transform);
        return tuk;
    }

    static MoodObj Mood(Transform parent)
    {
        // Children are made under the mood object, so when the parent is a prefab they are prefab
        // objects too.
        var mood = Host.Make("mood", parent).AddComponent<MoodObj>();
        mood.border = Host.Make("border", mood.transform).transform;
        mood.localtionTransform = Host.Make("localtion", mood.transform).transform;
        mood.LasyEffect = Host.Make("LasyEffect", mood.transform).transform;
        mood.clickEffect = Spine(Host.Make("clickEffect", mood.transform)).GetComponent<SkeletonAnimationController>();
        mood.bored = moods["bored"];
        mood.cheer = moods["cheer"];
        mood.happy = moods["happy"];
        mood.hot = moods["hot"];
        mood.tired = moods["tired"];
        mood.lazy = moods["lazy"];
        return mood;
    }

    static StationLvUpButton LvUpButton(Transform parent, float x, float y)
    {
        var go = Host.At("lvUpButton", parent, x, y);
        var button = go.AddComponent<StationLvUpButton>();
        button.floatTipPrefab = floatTip;
        // Fill creates the button's unset fields, coin among them; CoinShake can only be added
        // after that.
        Host.Fill(button);
        button.coin.gameObject.AddComponent<CoinShake>();
        return button;
    }

    static void Manager(ManagerType type, Transform parent, float x, float y)
    {
        // The name comes from the enum's text, e.g. "PackManager".
        var go = Host.At(type + "Manager", parent, x, y);
        var manager = go.AddComponent<TukManager>();
        manager.managerType = type;
        manager.tukManagerModel = Spine(Host.Make("model", go.transform)).transform;
        Host.Fill(manager);
    }

    static GameObject BoxPrefab(string name, string tag)
    {
        var box = EngineHost.Prefab(name);
        box.tag = tag;
        box.AddComponent<BoxCollider2D>().size = new Vector2(0.2f, 0.2f);
        box.AddComponent<BoxObj>();
        return box;
    }

    /// <summary>
    /// bottom and targetPos share bottomY. A vertical path keeps targetPos at BeltX, and a
    /// horizontal one moves it along x.
    /// </summary>
    static LinePathObj PathObj(GameObject path, float bottomY, float targetX, bool horizontal)
    {
        var obj = path.AddComponent<LinePathObj>();
        obj.bottom = Host.At("bottom", path.transform, BeltX, bottomY).transform;
        obj.targetPos = Host.At("targetPos", path.transform, targetX, bottomY).transform;
        obj.IsHorizontal = horizontal;
        return obj;
    }

    static BoxCollider2D Trigger(GameObject go, float w, float h)
    {
        var col = go.AddComponent<BoxCollider2D>();
        col.size = new Vector2(w, h);
        col.isTrigger = true;
        return col;
    }

    // A skeleton with its renderer and controller.
    static GameObject Spine(GameObject go)
    {
        // Every skeleton gets the same three components: SkeletonAnimation, MeshRenderer and
        // SkeletonAnimationController.
        go.AddComponent<SkeletonAnimation>();
        go.AddComponent<MeshRenderer>();
        go.AddComponent<SkeletonAnimationController>();
        return go;
    }
}
