using UnityEngine;

public class test : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    /// <summary>
    /// Order matters: the saver is set before InitSaver, and the save mode before InitData.
    /// </summary>
    void InitSaveSystem()
    {
        // 创建saver对象并添加到存储服务器中
        Singleton<SaveManager>.Instance.SetSaver(new SaverOfSaveGame());
        // The saver is initialised with the persistent data folder as its path.
        Singleton<SaveManager>.Instance.InitSaver(Application.persistentDataPath);
        Singleton<SaveManager>.Instance.SetSaveFileExtension("json");
        // 存储单例模式,设置本地文件/内存模式
        Singleton<SaveService>.Instance.SetSaveMode(SaveService.SaveMode.Local);
        // 存档系统初始化默认数据
        Singleton<SaveService>.Instance.InitData();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
