using System;
using Runtime.Modules;
using UnityEngine;

/// <summary>
/// The host's part: starts the game on the engine stand-in.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Application.persistentDataPath = args.Length > 0 ? args[0] : Application.persistentDataPath;
        GameManager.Instance.InitGame();
        Console.WriteLine("money " + UserModel.Instance.GetMoney() + ", task " + TaskModel.Instance.GetCurTaskId());
    }
}
