/*
 * Keeps at most one open panel per name in _showUIs. ShowUI loads the prefab from Resources,
 * clones it under the root, names it, records it, then calls OnEnter. CloseUI removes the entry,
 * calls OnExit, then destroys the object. The root is found by name or created, and it is kept
 * across scene loads. HavePupupUIShow scans the open panels for the Popup type.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Project.Framework
{
    /// <summary>
    /// 界面管理：从 Resources/Prefabs/UI/{name} 加载界面预制体，挂到 UIRoot 下。
    /// 同名界面同时只有一个。
    /// </summary>
    public class UIManager : MonoSingleton<UIManager>
    {
        private const string PrefabPath = "Prefabs/UI/";
        private const string RootName = "UIRoot";

        private readonly Dictionary<string, BaseUI> _showUIs = new Dictionary<string, BaseUI>();
        private Transform _root;

        public BaseUI ShowUI(string name)
        {
            // The null parameter goes through the generic path as an object.
            return ShowUI<object>(name, null);
        }

        public BaseUI ShowUI(string name, object param)
        {
            return ShowUI<object>(name, param);
        }

        // 已经打开的界面直接返回，不再调用 OnEnter
        public BaseUI ShowUI<T>(string name, T param)
        {
            if (_showUIs.TryGetValue(name, out var shown))
            {
                return shown;
            }

            var prefab = Resources.Load<GameObject>(PrefabPath + name);
            // Passing false keeps the prefab's own local layout under the root.
            var go = Instantiate(prefab, GetRoot(), false);
            go.name = name;
            var ui = go.GetComponent<BaseUI>();
            // The panel is recorded before OnEnter, so a ShowUI of the same name from inside
            // OnEnter returns this panel rather than making a second one.
            _showUIs[name] = ui;
            ui.OnEnter(param);
            return ui;
        }

        public void CloseUI(string name)
        {
            if (!_showUIs.TryGetValue(name, out var ui))
            {
                return;
            }

            // 先移除，OnExit 里可以再打开同名界面
            _showUIs.Remove(name);
            ui.OnExit();
            // Destroy takes effect at the end of the frame, so the object lingers briefly after it
            // has left _showUIs.
            Destroy(ui.gameObject);
        }

        public BaseUI GetShowUI(string name)
        {
            return _showUIs.TryGetValue(name, out var ui) ? ui : null;
        }

        public bool IsUIShow(string name)
        {
            return _showUIs.ContainsKey(name);
        }

        public bool HavePupupUIShow()
        {
            foreach (var ui in _showUIs.Values)
            {
                // MessageBox panels are not counted as popups.
                if (ui.UIType == EUIType.Popup)
                {
                    return true;
                }
            }
            return false;
        }

        private Transform GetRoot()
        {
            if (_root == null)
            {
                var go = GameObject.Find(RootName);
                if (go == null)
                {
                    // A created root gets only a RectTransform and a Canvas.
                    go = new GameObject(RootName, typeof(RectTransform), typeof(Canvas));
                }
                DontDestroyOnLoad(go);
                _root = go.transform;
            }
            return _root;
        }
    }
}
