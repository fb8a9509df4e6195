/*
 * Makes sure factory 1001 exists in Awake, which runs before any Start in the scene, then in Start
 * plays music and opens MainPanel and TaskPanel.
 */
using Runtime.Modules;
using UnityEngine;

/// <summary>
/// 主场景启动：新存档先创建工厂1001，再显示主界面和任务界面（数据已由 GameManager.InitGame 初始化）
/// </summary>
public class GameScene : MonoBehaviour
{
    void Awake()
    {
        if (!FactoryModel.Instance.HaveFactory(1001))
        {
            FactoryModel.Instance.AddFactory(1001);
        }
    }

    void Start()
    {
        AudioManager.Instance.PlayMusic();
        UIManager.Instance.ShowUI("MainPanel");
        UIManager.Instance.ShowUI("TaskPanel");
    }
}
