/*
 * Runs game startup: SDK initialization with a retry prompt, then a one-time chain that sets up
 * global services, text, skills, tables, saving and data models in a fixed order.
 */
using System;
using TalsaLix;
using Runtime.Modules;
using UnityEngine;

/// <summary>
/// 游戏逻辑管理器
/// </summary>
public class GameManager : Singleton<GameManager>
{
    public void InitSDK(Action callback)
    { 
        Singleton<SDKManager>.Instance.InitSDK( ()=> 
        {
            callback?.Invoke();
        }, (int errCode, string errMsg) =>
        {
            // Only error code -1 is handled, with a message box whose action calls InitSDK again
            // with the same callback; for any other code the callback is never invoked.
            switch (errCode)
            {
                case -1:
                    var msgBoxData = new MessageBoxData("网络错误, 请稍检查网络", () =>
                    {
                        InitSDK(callback);
                    });
                    MonoSingleton<UIManager>.Instance.ShowUI<MessageBoxData>("MessageBoxPanel", msgBoxData);
                    break;
            }
        });
    }

    private void OnInitSDKFail(int errCode, string errMsg)
    {
        
    }
    
    public void InitGame()
    {
        // IsInit is set only after every step returns, so a step that throws leaves it false and
        // the next call reruns all steps.
        if (IsInit)
        {
            return;
        }
        
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Global.Instance.Init();
        TextMapManager.Instance.Init("Tables/TextMap","key", "content");
        SkillManager.Instance.Init();
        InitTables();
        InitSaveSystem();
        InitModels();
        IsInit = true;
    }

    private void InitTables()
    {
        AllTables.Init();
    }

    private void InitSaveSystem()
    {
        // The saver is set before InitSaver points it at persistentDataPath, and
        // SaveService.InitData runs last, after the save mode and file extension are set.
        SaveManager.Instance.SetSaver(new SaverOfSaveGame());
        SaveManager.Instance.InitSaver(Application.persistentDataPath);
        SaveManager.Instance.SetSaveFileExtension("json");
        SaveService.Instance.SetSaveMode(SaveService.SaveMode.Encoder);
        SaveService.Instance.InitData();
    }

    public void InitModels()
    {
        UserModel.Instance.InitData();
        FactoryModel.Instance.InitData();
        RecordModel.Instance.InitData();
        DailyRecordModel.Instance.InitData();
        TaskModel.Instance.InitData();
        TaskRecordModel.Instance.InitData();
        CDModel.Instance.InitData();
    }

    public bool IsInit { get; set; } = false;
}
