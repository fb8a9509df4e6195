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
        public bool enabled = true;
        public int sortingOrder;
        public string sortingLayerName = "Default";
        [SerializeField] Material m_Material;
        public Material material
        {
            get => m_Material != null ? m_Material : m_Material = new Material((Shader)null);
            set => m_Material = value;
        }
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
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

        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) => currentState = stateName;
        public void SetTrigger(string name) => triggers.Add(name);
        public void SetBool(string name, bool value) => parameters[name] = value;
    }

    // Plays nothing; keeps the settings and what was played (a clip "plays" for its length).
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop, mute;
        public readonly List<AudioClip> oneShots = new List<AudioClip>();
        double playStart = double.NegativeInfinity;

        public bool isPlaying => clip != null && enabled && (loop ? playStart > double.NegativeInfinity : Time.unscaledNow < playStart + clip.length);
        public void Play() => playStart = Time.unscaledNow;
        public void Stop() => playStart = double.NegativeInfinity;
        public void PlayOneShot(AudioClip c, float volumeScale = 1f) => oneShots.Add(c);
    }

    public class Canvas : Behaviour
    {
        public int sortingOrder;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }
}
