// Stand-in for Unity's UI (UnityEngine.UI, .Events, .EventSystems): controls as state, events that call their listeners.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public abstract class UnityEventBase
    {
    }
    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveListener(UnityAction call) { calls.Remove(call); }
        public void RemoveAllListeners() { calls.Clear(); }
        public void Invoke() { foreach (UnityAction a in calls.ToArray()) a(); }
    }
    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void RemoveListener(UnityAction<T0> call) { calls.Remove(call); }
        public void RemoveAllListeners() { calls.Clear(); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in calls.ToArray()) a(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

    public class BaseEventData
    {
    }
    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }
        public Vector2 position, delta, pressPosition;
        public InputButton button;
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
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }
    public class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";
        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        public Font font;
        public int fontSize = 14;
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
        public Graphic targetGraphic;
        public virtual bool IsInteractable() { return m_Interactable; }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        // A tap: the click reaches the listeners only on an active, interactable button.
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled && IsInteractable()) onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        [SerializeField] bool m_IsOn;
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled && IsInteractable()) isOn = !isOn;
        }
    }
    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        [SerializeField] float m_MinValue, m_MaxValue = 1f, m_Value;
        public bool wholeNumbers;
        public float minValue { get { return m_MinValue; } set { m_MinValue = value; this.value = m_Value; } }
        public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; this.value = m_Value; } }
        public float value
        {
            get { return m_Value; }
            set
            {
                float v = Mathf.Clamp(value, m_MinValue, m_MaxValue);
                if (wholeNumbers) v = Mathf.Round(v);
                if (v == m_Value) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class InputField : Selectable
    {
        public enum ContentType { Standard = 0, Autocorrected = 1, IntegerNumber = 2, DecimalNumber = 3, Alphanumeric = 4, Name = 5, EmailAddress = 6, Password = 7, Pin = 8, Custom = 9 }
        [Serializable] public class SubmitEvent : UnityEvent<string> { }
        [Serializable] public class OnChangeEvent : UnityEvent<string> { }
        public SubmitEvent onEndEdit = new SubmitEvent();
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public Text textComponent;
        public ContentType contentType;
        public int characterLimit;
        [SerializeField] string m_Text = "";
        public string text
        {
            get { return m_Text; }
            set
            {
                string v = value ?? "";
                if (characterLimit > 0 && v.Length > characterLimit) v = v.Substring(0, characterLimit);
                if (v == m_Text) return;
                m_Text = v;
                if (textComponent != null) textComponent.text = contentType == ContentType.Password ? new string('*', v.Length) : v;
                onValueChanged.Invoke(v);
            }
        }
    }
}

namespace UnityEngine
{
    public class Font : Object
    {
        public Font() { }
        public Font(string name) { this.name = name; }
    }

    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        public int targetDisplay, sortingOrder;
    }
}
