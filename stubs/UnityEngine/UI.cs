// Stand-in for the Unity engine: UI components and events. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray()) call();
        }
    }
}

namespace UnityEngine.UI
{
    public sealed class Button : Behaviour
    {
        public sealed class ButtonClickedEvent : Events.UnityEvent { }

        /// <summary>
        /// Only stored here; Unity's Button also ignores pointer clicks while this is false, which
        /// nothing in this class does.
        /// </summary>
        public bool interactable { get; set; } = true;
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }

    public sealed class Image : Behaviour
    {
        float fill = 1;

        public Sprite sprite { get; set; }
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public sealed class Text : Behaviour
    {
        public string text { get; set; }
    }
}
