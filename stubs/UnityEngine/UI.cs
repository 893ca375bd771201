// Stands in for Unity's UI and event types: state only; the host clicks a button through onClick.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void RemoveListener(UnityAction call) => listeners.Remove(call);

        public void Invoke()
        {
            foreach (UnityAction listener in listeners.ToArray()) listener();
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        private static readonly Material defaultMaterial = new Material((Shader)null);
        private Material assignedMaterial;

        public Color color = Color.white;
        public Material material { get => assignedMaterial ?? defaultMaterial; set => assignedMaterial = value; }
        public Transform rectTransform => transform;
    }

    public class Image : Graphic { }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
        public Image image;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : Events.UnityEvent { }

        // Listeners added at run time belong to this button alone, so a copy starts with none.
        [NonSerialized] public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}
