// Stand-in for the Unity engine's UI (UnityEngine.UI): widgets as plain state, nothing drawn. A button's
// pressed state comes from the host (SetPressed), an input field's edit from the host setting text and
// invoking onEndEdit.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => GetComponent<RectTransform>();
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text = "";
        public int fontSize = 14;
        public bool supportRichText = true;
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        float m_FillAmount = 1;
        public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
        Sprite m_OverrideSprite;
        public Sprite overrideSprite { get => m_OverrideSprite ?? sprite; set => m_OverrideSprite = value; }
    }

    public struct SpriteState
    {
        public Sprite highlightedSprite, pressedSprite, disabledSprite;
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public Graphic targetGraphic;
        public SpriteState spriteState;
        bool pressed;
        public Image image { get => targetGraphic as Image; set => targetGraphic = value; }
        public void SetPressed(bool down) => pressed = down; // stand-in only: the host's finger on the widget
        protected bool IsPressed() => IsActive() && pressed;
        void OnDisable() => pressed = false; // as Unity's InstantClearState: a hidden button lets go of the finger
    }

    public class Button : Selectable { }

    public class InputField : Selectable
    {
        public class SubmitEvent : UnityEvent<string> { }
        public string text = "";
        public SubmitEvent onEndEdit = new SubmitEvent();
        public bool isFocused { get; private set; }
        public void ActivateInputField() => isFocused = interactable && IsActive();
    }

    public class ScrollRect : UIBehaviour
    {
        public float horizontalNormalizedPosition, verticalNormalizedPosition;
    }

    public class VerticalLayoutGroup : UIBehaviour
    {
        public RectOffset padding = new RectOffset();
    }

    public class CanvasScaler : UIBehaviour { }
}
