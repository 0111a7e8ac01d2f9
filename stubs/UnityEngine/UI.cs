// Stand-ins for UnityEngine.UI's widgets and UnityEngine.Events: plain components that hold their values;
// a Toggle or Slider calls its onValueChanged listeners when its value changes.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> 监听 = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => 监听.Add(call);
        public void Invoke(T0 arg0) { foreach (var l in 监听.ToArray()) l(arg0); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Image : Behaviour { }

    public class InputField : Behaviour
    {
        public string text = "";
    }

    public class Toggle : Behaviour
    {
        public class ToggleEvent : Events.UnityEvent<bool> { }
        [SerializeField] bool m_IsOn = true;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get => m_IsOn;
            set { if (m_IsOn == value) return; m_IsOn = value; onValueChanged.Invoke(value); }
        }
    }

    public class Slider : Behaviour
    {
        public class SliderEvent : Events.UnityEvent<float> { }
        [SerializeField] float m_Value;
        public SliderEvent onValueChanged = new SliderEvent();

        public float value
        {
            get => m_Value;
            set { if (m_Value == value) return; m_Value = value; onValueChanged.Invoke(value); }
        }
    }
}

// Imported by the scripts, nothing of them used: a type apiece keeps the namespaces in the assembly.
namespace UnityEngine.EventSystems { internal static class 占位 { } }
namespace UnityEngine.Audio { internal static class 占位 { } }
