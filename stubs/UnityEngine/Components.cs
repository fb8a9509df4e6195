// Stand-in for UnityEngine's built-in components: Camera, renderers, Animator, AudioSource, Canvas, CanvasGroup (engine not available here).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        // The first enabled camera tagged MainCamera, else the first enabled camera.
        public static Camera main
        {
            get
            {
                var all = FindObjectsOfType<Camera>();
                foreach (var c in all) if (c.enabled && c.CompareTag("MainCamera")) return c;
                foreach (var c in all) if (c.enabled) return c;
                return null;
            }
        }

        public float aspect => (float)Screen.width / Screen.height;
        float UnitsPerPixel => orthographicSize * 2f / Screen.height;

        // Orthographic mapping: the camera's x/y is the screen centre, orthographicSize is half the screen height in world units.
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var d = p - transform.position;
            return new Vector3(d.x / UnitsPerPixel + Screen.width / 2f, d.y / UnitsPerPixel + Screen.height / 2f, d.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            var c = transform.position;
            return new Vector3(c.x + (s.x - Screen.width / 2f) * UnitsPerPixel, c.y + (s.y - Screen.height / 2f) * UnitsPerPixel, c.z + s.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            var s = WorldToScreenPoint(p);
            return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
        }
    }

    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
            => cam == null ? (Vector2)worldPoint : (Vector2)cam.WorldToScreenPoint(worldPoint);
    }

    public class Renderer : Component
    {
        public int sortingOrder;
        public string sortingLayerName = "Default";
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        [SerializeField] Vector2 m_Size;
        // Sliced/tiled size; otherwise the sprite's size in world units.
        public Vector2 size
        {
            get => m_Size != Vector2.zero || sprite == null ? m_Size : sprite.rect.size / sprite.pixelsPerUnit;
            set => m_Size = value;
        }
    }

    // Records the requested state; there are no animation clips to play.
    public class Animator : Behaviour
    {
        public float speed = 1f;
        public string currentState;
        public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        public readonly List<string> triggers = new List<string>();

        public void Play(string stateName) => currentState = stateName;
        public void SetTrigger(string name) => triggers.Add(name);
        public void SetBool(string name, bool value) => parameters[name] = value;
    }

    // Plays nothing; keeps the settings and what was played.
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public readonly List<AudioClip> oneShots = new List<AudioClip>();

        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void PlayOneShot(AudioClip c) => oneShots.Add(c);
    }

    public class Canvas : Behaviour { }

    public class CanvasGroup : Behaviour { }
}
