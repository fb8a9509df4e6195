using System;
using System.Collections.Generic;

namespace Project.Framework
{
    /// <summary>
    /// 消息中心：一个消息可以有多个监听，没有监听时发送什么也不做；对象销毁时用 Unregister 移除自己的监听。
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

        public void Unregister(MsgType msgType, Action callback)
        {
            if (_listeners.TryGetValue(msgType, out var list))
            {
                list.Remove(callback);
            }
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

        // 复制一份，监听回调里再注册也不影响本次发送
        private List<Delegate> _GetListeners(MsgType msgType)
        {
            return _listeners.TryGetValue(msgType, out var list) ? new List<Delegate>(list) : new List<Delegate>();
        }
    }
}
