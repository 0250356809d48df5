// Stand-in for the Unity engine's UI (host, not on these machines): graphics, buttons, layout, events.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Simulated UI types, where clicks come from Host.Click rather than from pointer raycasts as
    /// in Unity.
    /// </summary>
    public class UIBehaviour : MonoBehaviour { }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current;
        public GameObject currentSelectedGameObject;
        internal GameObject clicked;
        void OnEnable() => current = this;

        /// <summary>A click from the host lands in the frame's Update; a button that is not interactable does nothing.</summary>
        void Update()
        {
            GameObject target = clicked;
            clicked = null;
            if (target == null || !target.activeInHierarchy) return;
            currentSelectedGameObject = target;
            UnityEngine.UI.Button b = target.GetComponent<UnityEngine.UI.Button>();
            if (b != null && b.interactable && b.enabled) b.onClick.Invoke();
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        /// <summary>
        /// Empty here, while Unity marks the graphic for rebuilding.
        /// </summary>
        public void SetAllDirty() { }
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public Sprite sprite;
        public Type type;
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Mask : UIBehaviour { }
    public class Canvas : Behaviour { }

    public class CanvasScaler : UIBehaviour
    {
        public Vector2 referenceResolution = new Vector2(1920, 1080);
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    /// <summary>While enabled, lays its active children out left to right by their widths, centred.</summary>
    public class HorizontalLayoutGroup : UIBehaviour
    {
        public float spacing;
        void LateUpdate()
        {
            float width = -spacing, x;
            foreach (RectTransform child in transform) if (child.gameObject.activeSelf) width += child.sizeDelta.x + spacing;
            x = -width / 2;
            foreach (RectTransform child in transform)
            {
                if (!child.gameObject.activeSelf) continue;
                child.anchoredPosition = new Vector2(x + child.sizeDelta.x / 2, 0);
                x += child.sizeDelta.x + spacing;
            }
        }
    }
}

namespace UnityEngine.UI.Extensions
{
    public class UILineRenderer : MaskableGraphic
    {
        public Vector2[] Points = new Vector2[0];
    }
}
