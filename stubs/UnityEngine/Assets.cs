// Stand-in for UnityEngine's asset types: TextAsset, Texture2D, Sprite, Material, AudioClip (engine not available here).
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        readonly byte[] data;
        public TextAsset() : this("") { }
        public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text); }
        internal TextAsset(byte[] bytes) { data = bytes; }
        public string text => Encoding.UTF8.GetString(data).TrimStart('\uFEFF');
        public byte[] bytes => data;
        public override string ToString() => text;
    }

    public class Texture : Object
    {
        /// <summary>
        /// width and height are plain fields that start at 64 and are never filled from image data
        /// here; in Unity they are read-only properties giving the texture's real size.
        /// </summary>
        public int width = 64, height = 64;
    }

    public class Texture2D : Texture { }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; } = 100f;
        public Bounds bounds => new Bounds(new Vector3((rect.width / 2f - pivot.x) / pixelsPerUnit, (rect.height / 2f - pivot.y) / pixelsPerUnit),
            new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit));

        public Sprite() : this(new Texture2D(), new Rect(0f, 0f, 64f, 64f), new Vector2(0.5f, 0.5f), 100f) { }
        Sprite(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            this.texture = texture;
            this.rect = rect;
            this.pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
            this.pixelsPerUnit = pixelsPerUnit;
            name = texture?.name;
        }

        // pivot is given relative to the rect (0..1), as the engine takes it.
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
            => new Sprite(texture, rect, pivot, pixelsPerUnit);
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class AudioClip : Object { }
}
