// Stand-in for the Unity engine's UI (UnityEngine.UI: Image, Text), the event system's part
// (UnityEngine.EventSystems) and UnityEngine.SceneManagement. Nothing is drawn.
using System.Linq;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        [SerializeField] Sprite m_Sprite;
        [SerializeField] Color m_Color = Color.white;
        [SerializeField] bool m_RaycastTarget = true;

        public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
        public Color color { get => m_Color; set => m_Color = value; }
        public bool raycastTarget { get => m_RaycastTarget; set => m_RaycastTarget = value; }

        /// <summary>The rect takes the sprite's size.</summary>
        public void SetNativeSize()
        {
            if (m_Sprite != null && transform is RectTransform rect) rect.sizeDelta = m_Sprite.size;
        }
    }

    public class Text : Behaviour
    {
        [SerializeField] string m_Text = "";

        public string text { get => m_Text; set => m_Text = value; }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position { get; set; }
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }

    /// <summary>
    /// The event system's part, as host calls: a touch goes down to the topmost enabled raycast-target
    /// Image under the point (later in the hierarchy is above), to the first handler on it or its
    /// parents; drag and up go to the object that got the down.
    /// </summary>
    public static class EventSystem
    {
        static GameObject pressed;

        public static void Down(Vector2 point)
        {
            pressed = null;
            var hit = Engine.Hierarchy().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<UI.Image>())
                .LastOrDefault(i => i.enabled && i.raycastTarget && Contains(i, point));
            for (var t = hit?.transform; t != null && pressed == null; t = t.parent)
                if (Handlers<IPointerDownHandler>(t.gameObject).Any()) pressed = t.gameObject;
            foreach (var h in Handlers<IPointerDownHandler>(pressed)) h.OnPointerDown(Data(point));
        }

        public static void Drag(Vector2 point)
        {
            foreach (var h in Handlers<IDragHandler>(pressed)) h.OnDrag(Data(point));
        }

        public static void Up(Vector2 point)
        {
            foreach (var h in Handlers<IPointerUpHandler>(pressed)) h.OnPointerUp(Data(point));
            pressed = null;
        }

        static PointerEventData Data(Vector2 point) => new PointerEventData { position = point };

        static T[] Handlers<T>(GameObject go) =>
            go == null || go.destroyed ? new T[0] : go.components.Where(c => c is not Behaviour b || b.enabled).OfType<T>().ToArray();

        static bool Contains(UI.Image image, Vector2 point)
        {
            if (image.transform is not RectTransform rect) return false;
            var half = Vector3.Scale(rect.sizeDelta, rect.lossyScale) / 2f;
            var offset = point - (Vector2)rect.position;
            return Mathf.Abs(offset.x) <= Mathf.Abs(half.x) && Mathf.Abs(offset.y) <= Mathf.Abs(half.y);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}
