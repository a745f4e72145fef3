// Stand-in for the Unity engine (not Unity itself): pointer events, UI components, audio,
// 2D colliders, and the camera's plain mapping between world and screen points.
using System.Globalization;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.Events;

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 delta;
    }

    public interface IEventSystemHandler { }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public sealed class AudioClip : Object
    {
        public float length { get; private set; }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        AudioClip playing;
        float endTime;

        /// <summary>
        /// No sound is made. A clip counts as playing until its length has passed on the game clock
        /// from Play, or for as long as a looped clip is still the assigned clip.
        /// </summary>
        public bool isPlaying { get { return playing != null && (loop && playing == clip || Time.time < endTime); } }
        public void Play() { play(clip); }
        public void Stop() { playing = null; }
        public void PlayOneShot(AudioClip shot, float volumeScale = 1f) { play(shot); }

        void play(AudioClip c)
        {
            playing = c;
            endTime = Time.time + (c == null ? 0 : c.length);
        }

        protected internal override string describe()
        {
            return isPlaying ? string.Format(CultureInfo.InvariantCulture, "playing {0} vol={1:0.##}", playing.name, volume) : null;
        }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool blocksRaycasts = true;
        protected internal override string describe() { return string.Format(CultureInfo.InvariantCulture, "alpha={0:0.##}", alpha); }
    }

    public class Camera : Behaviour { }

    public struct ContactFilter2D { }

    /// <summary> A box collider: its world rectangle is size around its transform's position. </summary>
    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);

        /// <summary>
        /// The contact filter is ignored here, unlike Unity, which filters results by it. Every
        /// enabled collider on any object is tested.
        /// </summary>
        public int OverlapCollider(ContactFilter2D contactFilter, Collider2D[] results)
        {
            int count = 0;
            foreach (var other in Host.allObjects().SelectMany(o => o.GetComponents<Collider2D>()))
            {
                if (other == this || !other.enabled || !overlaps(other)) continue;
                if (count < results.Length) results[count] = other;
                count++;
            }
            return System.Math.Min(count, results.Length);
        }

        /// <summary>
        /// Every collider, PolygonCollider2D included, is an axis-aligned box here, and rotation,
        /// scale and shape are ignored, unlike in Unity's physics.
        /// </summary>
        bool overlaps(Collider2D o)
        {
            Vector3 a = transform.position, b = o.transform.position;
            return System.Math.Abs(a.x - b.x) * 2 < size.x + o.size.x && System.Math.Abs(a.y - b.y) * 2 < size.y + o.size.y;
        }
    }

    /// <summary> One fixed plain mapping: a screen point is the world point's x and y. </summary>
    public static class RectTransformUtility
    {
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) { return worldPoint; }

        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // Unlike Unity, the camera, rotation and scale are ignored, and the result is always
            // true. For example, screen (10, 5) on a rect at (4, 1) gives (6, 4).
            localPoint = (Vector3)screenPoint - rect.position;
            return true;
        }

        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = screenPoint;
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
        internal static string colorText(Color c) { return c.r == 1 && c.g == 1 && c.b == 1 && c.a == 1 ? "" : " color=" + c; }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        protected internal override string describe() { return "[" + (sprite == null ? "none" : sprite.name) + "]" + colorText(color); }
    }

    public class Text : Graphic
    {
        public string text = "";
        protected internal override string describe() { return "\"" + text.Replace("\n", "\\n") + "\""; }
    }

    public class Button : MonoBehaviour, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public bool interactable = true;

        public void OnPointerClick(PointerEventData eventData)
        {
            // Only interactable is checked here. Unity's Button also requires the component to be
            // active and the click to come from the left button.
            if (interactable) onClick.Invoke();
        }
    }

    public class Toggle : MonoBehaviour
    {
        public bool isOn;
    }

    public class Slider : MonoBehaviour
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        /// <summary>
        /// minValue is a plain field here, so changing it does not re-clamp the value as Unity's
        /// Slider does.
        /// </summary>
        public float minValue = 0f;
        float _max = 1f, _value;

        public float maxValue { get { return _max; } set { _max = value; this.value = _value; } }
        public float value
        {
            get { return _value; }
            set
            {
                float v = Mathf.Clamp(value, minValue, _max);
                if (v == _value) return;
                _value = v;
                onValueChanged.Invoke(v);
            }
        }

        protected internal override string describe() { return string.Format(CultureInfo.InvariantCulture, "value={0:0.##}", _value); }
    }

    /// <summary>
    /// The content moves within range around its centre: a normalized position of 0.5 puts it at
    /// the centre, and 0 or 1 at either end; a drag moves the content while enabled.
    /// </summary>
    public class ScrollRect : MonoBehaviour, IDragHandler
    {
        public RectTransform content;
        public Vector2 range = new Vector2(100, 100);

        public float horizontalNormalizedPosition
        {
            get { return range.x == 0 ? 0.5f : 0.5f - content.localPosition.x / range.x; }
            set { content.localPosition = new Vector3((0.5f - Mathf.Clamp01(value)) * range.x, content.localPosition.y, 0); }
        }

        public float verticalNormalizedPosition
        {
            get { return range.y == 0 ? 0.5f : 0.5f - content.localPosition.y / range.y; }
            set { content.localPosition = new Vector3(content.localPosition.x, (0.5f - Mathf.Clamp01(value)) * range.y, 0); }
        }

        public void OnDrag(PointerEventData eventData)
        {
            float h = horizontalNormalizedPosition - (range.x == 0 ? 0 : eventData.delta.x / range.x);
            float v = verticalNormalizedPosition - (range.y == 0 ? 0 : eventData.delta.y / range.y);
            horizontalNormalizedPosition = h;
            verticalNormalizedPosition = v;
        }

        protected internal override string describe()
        {
            return string.Format(CultureInfo.InvariantCulture, "scroll=({0:0.##}, {1:0.##}) {2}", horizontalNormalizedPosition, verticalNormalizedPosition, enabled ? "scrollable" : "locked");
        }
    }
}
