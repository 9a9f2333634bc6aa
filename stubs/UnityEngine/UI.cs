// Stand-in for Unity UI (UnityEngine.UI) and the event system (UnityEngine.EventSystems): the
// graphics hold their state and the raycaster hits them by rectangle; nothing is drawn.
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        /// <summary>Sizes the rect to the sprite's pixel size.</summary>
        public void SetNativeSize() { if (sprite != null) { rectTransform.sizeDelta = sprite.rect.size; } }
    }

    public class RawImage : Graphic
    {
        public Texture texture;
        Material m_Material;
        public Material material { get { return m_Material ?? (m_Material = new Material()); } set { m_Material = value; } }
    }

    public class Text : Graphic
    {
        string m_Text = "";
        public int fontSize = 14;
        /// <summary>As in Unity, null reads back as an empty text.</summary>
        public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        /// <summary>Width the text needs: 0.6 of the font size a character.</summary>
        public float preferredWidth { get { return m_Text.Length * fontSize * 0.6f; } }
    }

    public class InputField : Behaviour
    {
        public Text textComponent;
        public bool interactable = true;
        string m_Text = "";
        public string text { get { return m_Text; } set { m_Text = value ?? ""; if (textComponent != null) { textComponent.text = m_Text; } } }
    }

    public class ScrollRect : Behaviour { }

    public class VerticalLayoutGroup : Behaviour
    {
        public float spacing;
        public RectOffset padding = new RectOffset();
    }

    public class AspectRatioFitter : Behaviour
    {
        public float aspectRatio = 1;
    }

    public class GraphicRaycaster : Behaviour
    {
        /// <summary>Active raycast-target graphics under this object whose rect holds the point, topmost (drawn last) first.</summary>
        public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            List<RaycastResult> hits = new List<RaycastResult>();
            Collect(transform, eventData.position, hits);
            hits.Reverse();
            resultAppendList.AddRange(hits);
        }
        static void Collect(Transform t, Vector2 point, List<RaycastResult> hits)
        {
            if (!t.gameObject.activeInHierarchy) { return; }
            Graphic g = t.GetComponent<Graphic>();
            RectTransform r = t as RectTransform;
            if (g != null && g.enabled && g.raycastTarget && r != null)
            {
                Vector2 local = point - (Vector2)r.position;
                if (r.rect.Contains(local)) { hits.Add(new RaycastResult { gameObject = t.gameObject }); }
            }
            foreach (Transform c in t) { Collect(c, point, hits); }
        }
    }
}

namespace UnityEngine
{
    public static class RectTransformUtility
    {
        /// <summary>Screen points are world points here, so the local point is the offset from the rect's position.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        public static EventSystem current { get; set; }
    }
    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem) { }
    }
    public class PointerEventData : BaseEventData
    {
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
        public Vector2 position;
    }
    public struct RaycastResult
    {
        public GameObject gameObject;
    }
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
}
