// Stand-in for the Unity engine's UI (UnityEngine.UI, UnityEngine.EventSystems): the widgets keep
// their values; nothing is drawn.
namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    public class PointerEventData { public bool dragging; }

    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    public class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
        /// <summary>
        /// Does nothing, and Image does not override it here; Unity's Image sizes its rect to the
        /// sprite.
        /// </summary>
        public void SetNativeSize() { }
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        float fill = 1;
        public float fillAmount { get { return fill; } set { fill = System.Math.Clamp(value, 0, 1); } }
    }

    public class Text : MaskableGraphic
    {
        public string text { get; set; } = "";
    }

    public struct SpriteState
    {
        public Sprite highlightedSprite { get; set; }
        public Sprite pressedSprite { get; set; }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
        public Graphic targetGraphic;
        public SpriteState spriteState { get; set; }
        /// <summary>
        /// Falls back to an Image on the same object; Unity uses only targetGraphic.
        /// </summary>
        public Image image { get { return targetGraphic as Image ?? GetComponent<Image>(); } }
    }

    public class Button : Selectable { }

    public class InputField : Selectable
    {
        public string text { get; set; } = "";
    }

    public class Toggle : Selectable
    {
        public bool isOn { get; set; }
    }
}
