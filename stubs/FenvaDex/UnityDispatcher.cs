// Stand-in for the SDK's main-thread dispatcher: posted tasks run on the game's next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FenvaDex.Union
{
    public static class UnityDispatcher
    {
        private static readonly Queue<Action> Tasks = new Queue<Action>();
        private static Runner _runner;

        public static void PostTask(Action task)
        {
            lock (Tasks)
            {
                if (_runner == null)
                {
                    // No runner: a fresh engine, where tasks left by one that was reset never run.
                    Tasks.Clear();
                    var go = new GameObject("UnityDispatcher");
                    UnityEngine.Object.DontDestroyOnLoad(go);
                    _runner = go.AddComponent<Runner>();
                }

                Tasks.Enqueue(task);
            }
        }

        private class Runner : MonoBehaviour
        {
            // Runs what was queued before this frame; tasks posted by these wait for the next one.
            private void Update()
            {
                int count;
                lock (Tasks)
                {
                    count = Tasks.Count;
                }

                for (var i = 0; i < count; i++)
                {
                    Action task;
                    lock (Tasks)
                    {
                        task = Tasks.Dequeue();
                    }
                    task();
                }
            }
        }
    }
}
