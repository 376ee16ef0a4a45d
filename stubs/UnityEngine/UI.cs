// Stand-in for Unity's UI and TextMeshPro packages, written for this project: the components keep
// the state that the scripts set and read; buttons call their listeners when the host taps them.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() { foreach (var call in listeners.ToArray()) call(); }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public Events.UnityEvent onClick { get; } = new Events.UnityEvent();
        public bool interactable { get; set; } = true;
    }

    public class Text : Behaviour
    {
        public string text { get; set; } = "";
    }

    public class Slider : Behaviour
    {
        public float value { get; set; }
    }

    public class Image : Behaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class CanvasScaler : Behaviour { }
}

namespace TMPro
{
    public class TextMeshPro : UnityEngine.Component
    {
        public string text { get; set; } = "";
    }
}
