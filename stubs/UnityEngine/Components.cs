// Stand-in for Unity's built-in components and assets (colliders, renderers, audio, sprites,
// textures, GUI) and for UnityEngine.UI and UnityEngine.EventSystems. Nothing is drawn.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;

        internal virtual bool Overlaps(Collider other) { return false; }
    }

    /// <summary>An axis-aligned world box: center and size scaled by the transform; rotation is ignored.</summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        void Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 s = transform.lossyScale;
            Vector3 c = transform.position + Vector3.Scale(s, center);
            Vector3 half = Vector3.Scale(s, size) / 2;
            half = new Vector3(Mathf.Abs(half.x), Mathf.Abs(half.y), Mathf.Abs(half.z));
            min = c - half;
            max = c + half;
        }

        internal override bool Overlaps(Collider other)
        {
            BoxCollider b = other as BoxCollider;
            if (b == null) return false;
            Vector3 amin, amax, bmin, bmax;
            Bounds(out amin, out amax);
            b.Bounds(out bmin, out bmax);
            return amin.x <= bmax.x && bmin.x <= amax.x && amin.y <= bmax.y && bmin.y <= amax.y && amin.z <= bmax.z && bmin.z <= amax.z;
        }
    }

    public class Material : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class MeshRenderer : Renderer { }

    public class TrailRenderer : Renderer
    {
        public void Clear() { }
    }

    public class Camera : Behaviour { }

    public class Canvas : Behaviour { }

    public class AudioClip : Object { }

    /// <summary>Play logs "[sound] name"; nothing is heard.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Debug.Log("[sound] " + (clip != null ? clip.name : "none") + (loop ? " (loop)" : ""));
        }

        public void Stop() { isPlaying = false; }
    }

    public class Sprite : Object
    {
        /// <summary>
        /// Every sprite reports a 256 by 256 rect at the origin here, whereas Unity gives the
        /// sprite's own rectangle in its texture.
        /// </summary>
        public Rect rect { get { return new Rect(0, 0, 256, 256); } }
    }

    public enum TextureFormat { ARGB32 }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public Texture2D(int width, int height, TextureFormat format, bool mipChain) : this(width, height) { }

        public int width { get; private set; }
        public int height { get; private set; }

        /// <summary>True for PNG or JPEG bytes; a PNG's size is read from its header.</summary>
        public bool LoadImage(byte[] data)
        {
            if (data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G')
            {
                width = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
                height = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
                return true;
            }
            // JPEG data is accepted, but width and height keep their old values, unlike Unity,
            // which resizes the texture to the loaded image.
            return data.Length >= 3 && data[0] == 0xFF && data[1] == 0xD8 && data[2] == 0xFF;
        }
    }

    public enum TextAnchor { LowerCenter, MiddleCenter, MiddleLeft, MiddleRight }

    /// <summary>Immediate-mode GUI: draws nothing and no button is ever pressed.</summary>
    public static class GUI
    {
        public static void Box(Rect position, string text) { }
        public static bool Button(Rect position, string text) { return false; }
    }

    public static class RectTransformUtility
    {
        /// <summary>The screen point less the rect's world position (no camera projection here).</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    /// <summary>Preferred sizes are estimated from the text's length and the font size.</summary>
    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
        public TextAnchor alignment;

        public float preferredWidth { get { return (text ?? "").Length * fontSize * 0.55f; } }
        public float preferredHeight { get { return (text ?? "").Split('\n').Length * fontSize * 1.2f; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Button : Behaviour { }

    /// <summary>The method named in onValueChanged (wired as in the editor) is called on its target when the value changes.</summary>
    public class Slider : Behaviour
    {
        [SerializeField] float m_Value;
        public Component onValueChangedTarget;
        public string onValueChangedMethod;

        public float value
        {
            get { return m_Value; }
            set
            {
                // This always clamps to 0..1, whereas Unity's Slider clamps to its minValue and
                // maxValue, which only default to 0 and 1.
                value = Mathf.Clamp01(value);
                if (value == m_Value) return;
                m_Value = value;
                // The listener is sent null rather than the new value, unlike Unity's
                // onValueChanged, which passes the value as a float.
                if (onValueChangedTarget != null) onValueChangedTarget.SendMessage(onValueChangedMethod, null, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public class ScrollRect : Behaviour
    {
        public RectTransform content;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
        public Camera pressEventCamera;
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
}
