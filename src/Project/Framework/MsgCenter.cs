/*
 * Keeps a list of delegates per MsgType. Register appends without checking for duplicates, so a
 * callback registered twice runs twice. Enum aliases share one value, so listeners under one name
 * hear sends under any alias of it.
 */
using System;
using System.Collections.Generic;

namespace Project.Framework
{
    /// <summary>
    /// 消息中心：一个消息可以有多个监听，没有监听时发送什么也不做；拥有者(委托的 Target)是已销毁的引擎对象的监听会被移除，不再调用。
    /// Send 只通知无参监听，Send&lt;T&gt; 只通知参数类型为 T 的监听。
    /// </summary>
    public class MsgCenter : Singleton<MsgCenter>
    {
        private readonly Dictionary<MsgType, List<Delegate>> _listeners = new Dictionary<MsgType, List<Delegate>>();

        public void Register(MsgType msgType, Action callback)
        {
            _Add(msgType, callback);
        }

        public void Register<T>(MsgType msgType, Action<T> callback)
        {
            _Add(msgType, callback);
        }

        public void Send(MsgType msgType)
        {
            foreach (var listener in _GetListeners(msgType))
            {
                (listener as Action)?.Invoke();
            }
        }

        public void Send<T>(MsgType msgType, T data)
        {
            foreach (var listener in _GetListeners(msgType))
            {
                (listener as Action<T>)?.Invoke(data);
            }
        }

        private void _Add(MsgType msgType, Delegate callback)
        {
            if (!_listeners.TryGetValue(msgType, out var list))
            {
                list = new List<Delegate>();
                _listeners.Add(msgType, list);
            }
            list.Add(callback);
        }

        // 先移除拥有者已销毁的监听，再复制一份，监听回调里再注册也不影响本次发送
        private List<Delegate> _GetListeners(MsgType msgType)
        {
            if (!_listeners.TryGetValue(msgType, out var list))
            {
                return new List<Delegate>();
            }
            // Target is the object that owns the delegate's method. Static methods have a null
            // Target and are never pruned. Unity's == null is true for a destroyed object, which
            // is what removes its listeners.
            list.RemoveAll(listener => listener.Target is UnityEngine.Object owner && owner == null);
            return new List<Delegate>(list);
        }
    }
}
