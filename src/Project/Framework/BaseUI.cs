/*
 * Base for panels UIManager opens: OnEnter receives the open parameter, OnExit runs before
 * destruction, and UIType marks popups.
 */
using UnityEngine;

namespace Project.Framework
{
    /// <summary>
    /// 界面基类：UIManager 打开时调用 OnEnter，关闭时调用 OnExit。
    /// </summary>
    public class BaseUI : MonoBehaviour
    {
        public EUIType UIType;

        public virtual void OnEnter<T>(T param)
        {
        }

        public virtual void OnExit()
        {
        }
    }
}
