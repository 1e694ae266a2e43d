// Stand-in for Unity's UI (UnityEngine.UI): graphics keep their values; Button, Toggle and Slider
// raise their UnityEvents when clicked or changed, as the inspector-wired game expects.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        static Material defaultMaterial;
        [SerializeField] Material customMaterial;
        public Color color = Color.white;
        public bool raycastTarget = true;

        public Canvas canvas => GetComponentInParent<Canvas>();

        /// <summary>The assigned material, else the shared default UI material.</summary>
        public virtual Material material
        {
            get => customMaterial != null ? customMaterial : defaultMaterial ??= new Material(Shader.Find("UI/Default"));
            set => customMaterial = value;
        }
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture;
    }

    public class Selectable : MonoBehaviour
    {
        /// <summary>
        /// In Unity, IsInteractable checks only this flag and the CanvasGroups, not whether the
        /// object is active; this stub's IsInteractable also requires isActiveAndEnabled.
        /// </summary>
        public bool interactable = true;

        /// <summary>Interactable, active, and not inside a non-interactable CanvasGroup.</summary>
        public bool IsInteractable() => interactable && isActiveAndEnabled && CanvasGroup.Allows(transform, cg => cg.interactable);
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [System.Serializable] public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsInteractable())
                onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [System.Serializable] public class ToggleEvent : UnityEvent<bool> { }

        public ToggleEvent onValueChanged = new ToggleEvent();
        [SerializeField] bool m_IsOn;

        public bool isOn { get => m_IsOn; set => Set(value, true); }
        public void SetIsOnWithoutNotify(bool value) => Set(value, false);

        void Set(bool value, bool notify)
        {
            if (m_IsOn == value)
                return;
            m_IsOn = value;
            if (notify)
                onValueChanged.Invoke(value);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button == PointerEventData.InputButton.Left && IsInteractable())
                isOn = !isOn;
        }
    }

    public class Slider : Selectable
    {
        [System.Serializable] public class SliderEvent : UnityEvent<float> { }

        public SliderEvent onValueChanged = new SliderEvent();
        public float minValue = 0f, maxValue = 1f;
        [SerializeField] float m_Value;

        /// <summary>Clamped to minValue..maxValue; a change raises onValueChanged.</summary>
        public float value
        {
            get => m_Value;
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (m_Value == v)
                    return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public static class LayoutRebuilder
    {
        /// <summary>Nothing is laid out in the stand-in, so there is nothing to rebuild.</summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }
}
