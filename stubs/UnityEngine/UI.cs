// Stand-in for Unity's UI (UnityEngine.UI, .Events, .EventSystems): controls as state, events that call their listeners.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
    }
    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in calls.ToArray()) a(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }

    public class BaseEventData
    {
    }
    public class PointerEventData : BaseEventData
    {
    }

    public class UIBehaviour : MonoBehaviour
    {
    }

}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
    }
    public class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";
        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        float fill = 1f;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }
    [RequireComponent(typeof(RectTransform))]
    public class Selectable : UIBehaviour
    {
        [SerializeField] bool m_Interactable = true;
        public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }
    }

    /// <summary>
    /// Has no onClick event here, unlike Unity's Button, so nothing can listen for clicks.
    /// </summary>
    public class Button : Selectable
    {
    }

    /// <summary>
    /// Has no isOn state or onValueChanged event here, both of which Unity's Toggle has.
    /// </summary>
    public class Toggle : Selectable
    {
    }
    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        [SerializeField] float m_MinValue, m_MaxValue = 1f, m_Value;
        public float minValue { get { return m_MinValue; } set { m_MinValue = value; this.value = m_Value; } }
        public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; this.value = m_Value; } }
        public float value
        {
            get { return m_Value; }
            set
            {
                float v = Mathf.Clamp(value, m_MinValue, m_MaxValue);
                if (v == m_Value) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class InputField : Selectable
    {
        [SerializeField] string m_Text = "";
        public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
    }
}

namespace UnityEngine
{
    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        public int targetDisplay;
    }
}
