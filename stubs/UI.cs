// Stand-in for the engine's UI and event API (UnityEngine.UI, UnityEngine.Events): state only, nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    /// <summary>A parameterless callback.</summary>
    public delegate void UnityAction();

    /// <summary>A callback with two arguments.</summary>
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    /// <summary>A list of callbacks run by Invoke.</summary>
    public class UnityEvent
    {
        readonly List<UnityAction> calls = new();
        public void AddListener(UnityAction call) => calls.Add(call);
        public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }
    }
}

namespace UnityEngine.UI
{
    /// <summary>Base of drawn UI elements: a colour.</summary>
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }

    /// <summary>A UI image: sprite and fill amount.</summary>
    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;
    }

    /// <summary>A UI text.</summary>
    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    /// <summary>Base of UI controls: interactable, and its image (the one on the same GameObject).</summary>
    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;
        public Image image => GetComponent<Image>();
    }

    /// <summary>A button; the host presses it with onClick.Invoke().</summary>
    public class Button : Selectable
    {
        /// <summary>The click event type.</summary>
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; } = new();
    }
}
