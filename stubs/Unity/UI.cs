// Plain stand-in for Unity's UI: labels, buttons, input fields and sliders with their events,
// and the camera's image effects, which are only switched on or off.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        private readonly List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            calls.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in calls) call();
        }
    }

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            calls.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in calls) call(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = new Color(0.2f, 0.2f, 0.2f, 1);
    }

    public struct ColorBlock
    {
        public Color normalColor, highlightedColor;
    }

    public class Button : Behaviour
    {
        public ColorBlock colors = new ColorBlock { normalColor = Color.white, highlightedColor = Color.white };
        public UnityEvent onClick = new UnityEvent();
    }

    public class InputField : Behaviour
    {
        public string text = "";
        public UnityEvent<string> onValueChanged = new UnityEvent<string>();

        /// <summary>
        /// Does nothing here, whereas Unity's gives the field keyboard focus.
        /// </summary>
        public void ActivateInputField()
        {
        }
    }

    public class Slider : Behaviour
    {
        public float value = 1;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();
    }
}

namespace UnityStandardAssets.ImageEffects
{
    public class NoiseAndScratches : UnityEngine.MonoBehaviour
    {
    }

    public class Blur : UnityEngine.MonoBehaviour
    {
    }
}
