using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Puts the process back to a fresh start: engine objects, scenes and registrations gone, every
/// singleton of the game and the SDK forgotten, and an empty save folder.
/// </summary>
public static class TestGame
{
    public static string Reset()
    {
        foreach (var type in typeof(GameManager).Assembly.GetTypes())
        {
            for (var t = type.BaseType; t != null; t = t.BaseType)
            {
                var name = t.IsGenericType && !t.ContainsGenericParameters ? t.GetGenericTypeDefinition().Name : "";
                if (name == "Singleton`1" || name == "MonoSingleton`1" || name == "Singeton`1")
                {
                    t.GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic)?.SetValue(null, null);
                }
            }
        }
        var dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Application.persistentDataPath = dir;
        EngineHost.Reset();
        return dir;
    }
}
