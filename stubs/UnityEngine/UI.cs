// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.EventSystems): data holders only. Nothing is
// drawn; a click is the host calling the handler that the scene wires to the button.
// Not Unity's code: a plain replacement written from the calls this project makes.
using System.Collections.Generic;

namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition
        {
            get => localPosition;
            set => localPosition = new Vector3(value.x, value.y, localPosition.z);
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform => gameObject.GetComponent<RectTransform>() ?? gameObject.AddComponent<RectTransform>();
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Selectable : Behaviour { }

    public class InputField : Selectable
    {
        public string text = "";
    }

    public class Dropdown : Selectable
    {
        public int value;
    }

    /// <summary>Keeps its value within [minValue, maxValue] whenever one of the three changes, and tells
    /// onValueChanged of each new value.</summary>
    public class Slider : Selectable
    {
        public class SliderEvent
        {
            System.Action<float> listeners;
            public void AddListener(System.Action<float> call) => listeners += call;
            public void Invoke(float value) => listeners?.Invoke(value);
        }

        public SliderEvent onValueChanged = new SliderEvent();
        [SerializeField] float m_Value, m_MinValue, m_MaxValue = 1f;

        public float value { get => m_Value; set => Set(value, m_MinValue, m_MaxValue); }
        public float minValue { get => m_MinValue; set => Set(m_Value, value, m_MaxValue); }
        public float maxValue { get => m_MaxValue; set => Set(m_Value, m_MinValue, value); }

        void Set(float newValue, float min, float max)
        {
            m_MinValue = min;
            m_MaxValue = max;
            newValue = Mathf.Clamp(newValue, min, max);
            if (newValue == m_Value) return;
            m_Value = newValue;
            onValueChanged.Invoke(newValue);
        }
    }

    public class Toggle : Selectable
    {
        public bool isOn;
    }

    /// <summary>Lines its active children up from left to right by their widths, once a frame.</summary>
    public class HorizontalLayoutGroup : EventSystems.UIBehaviour
    {
        public float spacing;

        void LateUpdate()
        {
            float x = 0;
            foreach (Transform child in transform)
            {
                if (!child.gameObject.activeSelf) continue;
                float width = child is RectTransform r ? r.sizeDelta.x : 0;
                child.localPosition = new Vector3(x + width / 2, 0, 0);
                x += width + spacing;
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }

    public class PointerEventData
    {
        public Vector2 delta, position;
    }
}
