// Stand-in for the Unity engine's UI (UnityEngine.UI, UnityEngine.Events): components that hold what a
// screen would draw, and the events of buttons and dropdowns. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase { }

    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() => listeners.ToArray().ForEach(l => l());
    }

    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0) => listeners.ToArray().ForEach(l => l(arg0));
    }

    static class ArrayExtensions
    {
        public static void ForEach<T>(this T[] items, System.Action<T> action) => System.Array.ForEach(items, action);
    }
}

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Outline : MonoBehaviour
    {
        public Color effectColor = Color.black;
    }

    public class ContentSizeFitter : MonoBehaviour { }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        bool pointerDown;

        protected bool IsPressed() => pointerDown && interactable && gameObject.activeInHierarchy;

        /// <summary>A finger goes down on the control (the player's tap calls it).</summary>
        public void OnPointerDown() => pointerDown = true;
        public void OnPointerUp() => pointerDown = false;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        /// <summary>A tap on the button runs its click listeners.</summary>
        public void OnPointerClick()
        {
            // Only interactable is checked here; Unity's button also ignores a click while it is
            // inactive, and its handler takes pointer event data.
            if (interactable) onClick.Invoke();
        }
    }

    public class Dropdown : Selectable
    {
        public class DropdownEvent : UnityEvent<int> { }
        public DropdownEvent onValueChanged = new DropdownEvent();
        readonly List<string> options = new List<string>();
        int selected;

        public int value
        {
            get => selected;
            set
            {
                int v = System.Math.Clamp(value, 0, System.Math.Max(options.Count - 1, 0));
                if (v == selected) return;
                selected = v;
                onValueChanged.Invoke(v);
            }
        }

        public void AddOptions(List<string> labels) => options.AddRange(labels);
    }
}
