/*
 * A stand-in for the Unity engine: the UI pieces the game uses. Nothing is drawn; the example
 * clicks a button only when it is active and interactable.
 */
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class UnityEvent
    {
        private readonly List<Action> listeners = new List<Action>();

        public void AddListener(Action call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (Action call in listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        [SerializeField]
        private string content = "";

        public string text
        {
            get { return content; }
            set { content = value; }
        }
    }

    public class Image : Behaviour
    {
        [SerializeField]
        private Sprite image;

        public Sprite sprite
        {
            get { return image; }
            set { image = value; }
        }
    }

    public class Selectable : Behaviour
    {
        [SerializeField]
        private bool isInteractable = true;

        public bool interactable
        {
            get { return isInteractable; }
            set { isInteractable = value; }
        }
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }
}
