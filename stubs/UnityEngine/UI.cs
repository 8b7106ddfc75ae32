// Engine stand-in: Unity UI (Text, Image, Button, Slider, ScrollRect, InputField, Dropdown) and UnityEvent.
// The components keep their state and draw nothing. They are Behaviours, not MonoBehaviours, so the
// engine calls no life-cycle methods on them.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public abstract class Graphic : Behaviour
    {
        internal float crossFadeAlpha = 1f;

        public Color color { get; set; } = Color.white;

        /// <summary>Fades the drawn alpha (not color); here it is set at once.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { crossFadeAlpha = alpha; }
    }

    public abstract class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        string textValue = "";

        public string text
        {
            get { return textValue; }
            set { textValue = value ?? ""; }
        }

        public int fontSize { get; set; } = 14;
    }

    public class Image : MaskableGraphic
    {
        float fill = 1f;

        public Sprite sprite { get; set; }

        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }
    }

    public class Selectable : Behaviour
    {
        public enum Transition { None, ColorTint, SpriteSwap, Animation }

        public bool interactable { get; set; } = true;
        public Transition transition { get; set; } = Transition.ColorTint;

        public bool IsInteractable() { return interactable; }
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        // Listeners added at run time are not copied by Instantiate, as in Unity.
        readonly ButtonClickedEvent clicked = new ButtonClickedEvent();

        public ButtonClickedEvent onClick { get { return clicked; } }
    }

    public class Slider : Selectable
    {
        float sliderValue;

        public float value
        {
            get { return sliderValue; }
            set { sliderValue = Mathf.Clamp01(value); }
        }
    }

    public class ScrollRect : Behaviour
    {
        public RectTransform content { get; set; }
        public float horizontalNormalizedPosition { get; set; }
        public float verticalNormalizedPosition { get; set; }
    }

    public class InputField : Selectable
    {
        string textValue = "";

        public string text
        {
            get { return textValue; }
            set { textValue = value ?? ""; }
        }
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text { get; set; }
        }

        public List<OptionData> options { get; set; } = new List<OptionData>();
        public int value { get; set; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        public void RemoveAllListeners() { listeners.Clear(); }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}
