/*
 * Gives one component instance per T. The first access finds one in the scene or creates a new
 * object named after the type.
 */
using UnityEngine;

namespace Project.Framework
{
    /// <summary>
    /// MonoBehaviour 单例：先在场景里找，找不到就创建一个同名物体挂上组件（创建的切场景不销毁）。
    /// </summary>
    public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    // A found instance is not marked DontDestroyOnLoad, so it unloads with its
                    // scene. Unity's == null is true for destroyed objects, so the next access
                    // searches again.
                    _instance = FindObjectOfType<T>();
                    if (_instance == null)
                    {
                        var go = new GameObject(typeof(T).Name);
                        _instance = go.AddComponent<T>();
                        DontDestroyOnLoad(go);
                    }
                }
                return _instance;
            }
        }
    }
}
