// Stand-in for the Unity engine's UI (UnityEngine.UI) and its events (UnityEngine.Events).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        List<Action> listeners = new List<Action>();
        public void AddListener(Action call) { listeners.Add(call); }
        public void Invoke() { foreach (Action call in listeners.ToArray()) call(); }
    }

    public class UnityEvent<T>
    {
        List<Action<T>> listeners = new List<Action<T>>();
        public void AddListener(Action<T> call) { listeners.Add(call); }
        public void Invoke(T value) { foreach (Action<T> call in listeners.ToArray()) call(value); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Slider : Selectable
    {
        public float minValue = 0f, maxValue = 1f;
        public bool wholeNumbers;
        [SerializeField] float m_Value;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        /// <summary>Kept within minValue and maxValue; a change runs onValueChanged.</summary>
        public float value
        {
            get { return m_Value; }
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (wholeNumbers) v = Mathf.RoundToInt(v);
                if (v == m_Value) return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public string text;
            public OptionData(string text) { this.text = text; }
        }

        public List<OptionData> options = new List<OptionData>();
        public Text captionText;
        [SerializeField] int m_Value;
        public UnityEvent<int> onValueChanged = new UnityEvent<int>();

        /// <summary>A change shows the chosen option in captionText and runs onValueChanged.</summary>
        public int value
        {
            get { return m_Value; }
            set
            {
                int v = Math.Max(0, Math.Min(value, options.Count - 1));
                if (v == m_Value) return;
                m_Value = v;
                // Unity's Dropdown skips the caption when captionText is not set; this stub reads
                // it without a check, so a null captionText throws.
                captionText.text = options[v].text;
                onValueChanged.Invoke(v);
            }
        }
    }
}
