/*
 * Starts the game scene. It loads all tables, sets up saving as json files under
 * persistentDataPath in compatible mode, loads the saved data and FactoryModel, and then builds
 * the lines of factory 1001. Each line id of that factory gets a LinePrefab instance at this
 * object's position, initialised through LineObj, but only when FactoryModel holds line data for
 * it.
 */
using System;
using Runtime.Modules;
using Runtime.Objects;
using UnityEngine;
using Random = System.Random;

public class MainScene : MonoBehaviour
{
    private int factoryId;
    public GameObject LinePrefab;
    // Start is called before the first frame update
    void Start()
    {
        // 启动游戏后，初始化数据
        AllTables.Init();
        
        // Saver, folder and file extension are all set before SaveService.InitData runs, and
        // FactoryModel is initialised only after that.
        Singleton<SaveManager>.Instance.SetSaver(new SaverOfSaveGame());
        // Save files go under Application.persistentDataPath with a json extension.
        Singleton<SaveManager>.Instance.InitSaver(Application.persistentDataPath);
        Singleton<SaveManager>.Instance.SetSaveFileExtension("json");
        Singleton<SaveService>.Instance.SetSaveMode(SaveService.SaveMode.Compatible);
        Singleton<SaveService>.Instance.InitData();

        // 初始化FactoryModel
        Singleton<FactoryModel>.Instance.InitData();
        
        Debug.Log(Application.dataPath);
        Debug.Log("初始化完毕");
        // 注：factoryId暂时默认为1001。
        factoryId = 1001; 
        
        ShowLines();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void ShowLines()
    {
        var lineIds = Singleton<FactoryInterface>.Instance.GetFactoryLines(factoryId);
        foreach (int lineId in lineIds)
        {
            // 如果产线未解锁，不显示，判断依据方式：是否存在产线解锁数据
            if (Singleton<FactoryModel>.Instance.GetLineData(factoryId, lineId) != null)
            {
                ShowLine(lineId);
            }
        }
    }

    // 创建一个生产线
    private void ShowLine(int lineId)
    {
        // Every line is placed at this object's position; the prefab itself has to provide any
        // offset.
        GameObject lineObj = Instantiate(LinePrefab, transform.position, Quaternion.identity);
        lineObj.GetComponent<LineObj>().Init(factoryId, lineId);
    }
}
