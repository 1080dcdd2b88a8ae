// Stand-in for the Unity engine: the UI components the game's scripts call.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public Material material;

        public RectTransform rectTransform => (RectTransform)transform;

        public bool IsActive() => gameObject.activeInHierarchy;
    }

    public class Text : Graphic
    {
        public string text = "";
        public Font font;
        public int fontSize = 14;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    /// <summary>
    /// The value stays between 0 and 1, whatever is set.
    /// </summary>
    public class Slider : MonoBehaviour
    {
        private float _value;

        public float value
        {
            get => _value;
            set => _value = Math.Clamp(value, 0f, 1f);
        }
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }
}
