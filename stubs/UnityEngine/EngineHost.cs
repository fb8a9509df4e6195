// Stand-in for the engine's player: the host (example program, tests) drives frames and delivers input here (engine not available here).
using System;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        public const float FrameTime = 1f / 30f;

        public static Action<string> Log = Console.WriteLine;
        public static readonly List<string> Errors = new List<string>();
        public static readonly List<string> OpenedUrls = new List<string>();
        public static bool QuitRequested;

        public static void Step() => Runtime.Frame(null);

        // Runs frames for that much unscaled time.
        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / FrameTime); n > 0; n--) Step();
        }

        // One frame in which the pointer is pressed and released on the object: pointer down/up/click handlers
        // (each bubbling up to the first parent that has one), OnMouseUp, and the mouse button down/held/up.
        // False when the object is inactive or nothing took the click.
        public static bool Click(GameObject target)
        {
            if (target == null || !target.activeInHierarchy) return false;
            bool handled = false;
            var pos = Input.ScreenPoint(target);
            Input.mousePosition = pos;
            Input.mouseDown = Input.mouseHeld = Input.mouseUp = true;
            Runtime.Frame(() =>
            {
                var data = new PointerEventData(EventSystem.current) { position = pos };
                handled |= Send<IPointerDownHandler>(target, h => h.OnPointerDown(data));
                handled |= Send<IPointerUpHandler>(target, h => h.OnPointerUp(data));
                handled |= Send<IPointerClickHandler>(target, h => h.OnPointerClick(data));
                handled |= Message(target, "OnMouseUp");
            });
            return handled;
        }

        static bool Send<T>(GameObject target, Action<T> call)
        {
            for (var t = target.transform; t != null; t = t.parent)
            {
                var handlers = Array.FindAll(t.GetComponents<T>(), h => h is not Behaviour b || b.isActiveAndEnabled);
                if (handlers.Length == 0) continue;
                foreach (var h in handlers)
                {
                    try { call(h); }
                    catch (Exception e) { Debug.LogException(e); }
                }
                return true;
            }
            return false;
        }

        static bool Message(GameObject target, string method)
        {
            bool any = false;
            foreach (var b in target.GetComponents<MonoBehaviour>())
                if (b.isActiveAndEnabled && Runtime.Find(b.GetType(), method, 0) != null)
                {
                    Runtime.Call(b, method);
                    any = true;
                }
            return any;
        }

        // One frame in which GetKeyDown(key) is true.
        public static void PressKey(KeyCode key)
        {
            Input.keys.Add(key);
            Step();
        }

        // A one-finger drag over the given number of frames (at least 2): touch Began, Moved..., Ended, and the mouse button
        // pressed on the first frame, held, released on the last, the mouse position following the finger.
        public static void Drag(Vector2 from, Vector2 to, int frames)
        {
            frames = Math.Max(frames, 2);
            var prev = from;
            for (int i = 0; i < frames; i++)
            {
                var pos = Vector2.Lerp(from, to, (float)i / (frames - 1));
                var phase = i == 0 ? TouchPhase.Began : i == frames - 1 ? TouchPhase.Ended : TouchPhase.Moved;
                Input.touches.Add(new Touch { position = pos, deltaPosition = pos - prev, phase = phase });
                Input.mousePosition = pos;
                Input.mouseDown = i == 0;
                Input.mouseHeld = i < frames - 1;
                Input.mouseUp = i == frames - 1;
                prev = pos;
                Step();
            }
        }

        // Live objects in the scene, in creation order.
        public static List<GameObject> Objects => Runtime.objects.FindAll(go => !go.transform.root.gameObject.isAsset);

        // A GameObject kept out of the scene, as a prefab asset is: no lifecycle calls, not found by Find; Instantiate makes live copies.
        public static GameObject Prefab(string name) => new GameObject(name, true);

        // Destroys everything and forgets scenes, registered assets, time, input and logs.
        public static void Reset()
        {
            Runtime.Clear();
            Resources.Clear();
            SceneManager.Clear();
            PlayerPrefs.Reload();
            Input.EndFrame();
            Errors.Clear();
            OpenedUrls.Clear();
            QuitRequested = false;
        }
    }
}
