    /*
     * Initialises the game on Awake, then shows the LoadingPanel UI on Start.
     */
    using UnityEngine;

public class LoadingScene : MonoBehaviour
{
    void Awake()
    {
        GameManager.Instance.InitGame();
    }

    void Start()
    {
        UIManager.Instance.ShowUI("LoadingPanel");
        
        
    }
}
